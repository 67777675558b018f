// Stand-in for the MConnect SDK (see ../../README.md): the types that the two test clients read.
using System.Collections.Generic;
using System.Drawing;

namespace MConnectSDK
{
    /// <summary>Where a user is imported or removed: the HMI (the cache) or the cloud portal.</summary>
    public enum SourceType
    {
        hmi,
        cloud,
        Hmi = hmi,
        Cloud = cloud,
    }

    public enum UserReason
    {
        NoErr,
        UserNotFound,
        WrongPassword,
        UserAuthOk = NoErr,
    }

    public class Error
    {
        public UserReason Reason { get; set; }
        public string message { get; set; }
    }

    /// <summary>What every call returns: the client's state at its return and what the call did.</summary>
    public class Result
    {
        public bool IsAuth { get; set; }
        public bool IsHmiEnrolled { get; set; }
        public bool CloudStatusOk { get; set; }
        public bool LocalStatusOk { get; set; }
        public bool CallResultOk { get; set; }
        public Payload Payload { get; set; }
        public Error Error { get; set; }
    }

    public class Payload
    {
        public string Message { get; set; }
    }

    public class ActivationPayload : Payload
    {
        public bool HasAuth { get; set; }
        public bool IsEnrolled { get; set; }
        public string UserCode { get; set; }
        public string DeviceCode { get; set; }
        public string QrCode { get; set; }
    }

    public class UserPayload : Payload
    {
        public List<UserData> UserList { get; set; } = new List<UserData>();
    }

    public class FilePayload : Payload
    {
        public UploadResults uploadResults { get; set; }
    }

    public class UploadResults
    {
        public UploadResult result { get; set; }
    }

    public class UploadResult
    {
        public string link { get; set; }
    }

    public class UserData
    {
        public string UserId { get; set; }
        public bool IsAdmin { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        /// <summary>True for the user logged in on the HMI.</summary>
        public bool LoginStatus { get; set; }
        public Image UserImage { get; set; }
    }
}
