/*
 * Drives the upload button of each client form. The Upload helper types the path, calls Forget on
 * the status label and clicks, then returns the status text. A good upload must produce a file
 * link whose local path is a byte-identical copy under the cloud uploads folder. A missing file
 * must leave the status unchanged apart from its time stamp and write an exception to the log.
 * Uploading before authorisation must be refused.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NUnit.Framework;

namespace TestClients.Tests
{
    [TestFixture(typeof(TestClient.MainForm))]
    [TestFixture(typeof(TestCliNuget.TestCliNuget))]
    public class UploadTests<TForm> : FormDriver<TForm> where TForm : Form, new()
    {
        private string Upload(string path)
        {
            Type("txtUploadFile", path);
            Forget("lblReqStatus");
            Do("btnUploadFile", "lblConsole", "Fileupload: start");
            // The text read here can predate the upload's result, which is why the success test
            // waits with Shows for the link rather than using this value.
            return Text("lblReqStatus");
        }

        [Test]
        public void UploadShowsTheLinkOfTheUploadedCopy()
        {
            Authorise();
            string file = Path.Combine(Dir, "report.bin");
            // Bytes above 127 are included, so any copy that alters content rather than copying
            // raw bytes fails the comparison below.
            File.WriteAllBytes(file, new byte[] { 0, 1, 2, 250, 251, 252 });
            Upload(file);
            string status = Shows("lblReqStatus", "file link: ");
            string link = Regex.Match(status, @"file link: (\S+)").Groups[1].Value;
            string copy = new Uri(link).LocalPath;
            Assert.That(copy, Is.EqualTo(Path.Combine(Cloud, "uploads", "report.bin")));
            Assert.That(File.ReadAllBytes(copy), Is.EqualTo(File.ReadAllBytes(file)));
        }

        [Test]
        public void UploadOfAMissingFileLogsTheErrorAndKeepsTheLastStatus()
        {
            Authorise();
            string before = Text("lblReqStatus");
            string missing = Path.Combine(Dir, "nowhere.zip");
            string status = Upload(missing);
            Assert.That(WithoutTimeStamp(status), Is.EqualTo(WithoutTimeStamp(before)));
            string log = Path.Combine(TestContext.CurrentContext.TestDirectory, "mconnect.log");
            // Until polls until the log exists and names the missing path, so the assertion below
            // reads a log that already holds the entry.
            Until(() => File.Exists(log) && File.ReadAllText(log).Contains(missing), "logged the missing file");
            Assert.That(File.ReadAllText(log), Does.Contain("Eccezione in btnUploadFile_Click").And.Contain("FileNotFoundException"));
        }

        /// <summary>The status less its time stamp.</summary>
        private static string WithoutTimeStamp(string status)
        {
            return Regex.Replace(status, @"\d\d\.\d\d\.\d\d\.\d\d\d", "");
        }

        [Test]
        public void UploadBeforeAuthorisationFails()
        {
            Init();
            string file = Path.Combine(Dir, "report.bin");
            File.WriteAllText(file, "data");
            Upload(file);
            // Shows waits for the refusal text. The status must then report failure and carry no
            // link.
            Shows("lblReqStatus", "is not authorised: the cloud refuses the upload");
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False").And.Not.Contain("file link"));
        }
    }
}
