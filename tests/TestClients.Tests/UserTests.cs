/*
 * Tests the user operations of each client form against a cloud user file. Before each test,
 * WriteUsers writes two users to users.yaml and saves a blue picture for the first one. The tests
 * then check the user list with and without pictures, importing a user onto the HMI, logging in
 * with right and wrong passwords, deleting from the HMI and from the cloud, and the flush that
 * clears authorisation and imported users. The Import helper types a user name and expects the
 * import message.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace TestClients.Tests
{
    [TestFixture(typeof(TestClient.MainForm))]
    [TestFixture(typeof(TestCliNuget.TestCliNuget))]
    public class UserTests<TForm> : FormDriver<TForm> where TForm : Form, new()
    {
        /// <summary>
        /// Kept after setup so tests can compare the picture the form shows against the one written
        /// to the cloud folder.
        /// </summary>
        private Bitmap annaPicture;

        [SetUp]
        public void WriteUsers()
        {
            // Anna comes first, is an admin and names an image. Bob has no image and no admin
            // rights, so the list's first user is anna with her picture.
            File.WriteAllText(Path.Combine(Cloud, "users.yaml"),
                "- {user_id: u1, username: anna, password: pw1, email: anna@test, nome: Anna, cognome: Rossi, is_admin: true, image: anna.png}\n"
                + "- {user_id: u2, username: bob, password: pw2, email: bob@test, nome: Bob, cognome: Bianchi, is_admin: false}\n");
            // A plain 20 by 20 blue bitmap saved as PNG, which is lossless, so an exact pixel
            // comparison with the displayed picture can succeed.
            annaPicture = new Bitmap(20, 20);
            using (var g = Graphics.FromImage(annaPicture))
                g.Clear(Color.Blue);
            annaPicture.Save(Path.Combine(Cloud, "anna.png"), ImageFormat.Png);
        }

        private void Import(string user)
        {
            Type("txtUser", user);
            // txtUser keeps this name afterwards, and later steps that act on the same user rely
            // on that.
            Do("btnImportUser", "lblReqStatus", $"User {user} imported on the HMI");
        }

        [Test]
        public void GetUserListBeforeAuthorisationFails()
        {
            Init();
            // Without authorisation the list comes back empty and the status reports failure.
            Do("btnGetUserList", "lblConsole", "USERS FOUND: 0");
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False").And.Contain("not authorised"));
        }

        [Test]
        public void GetUserListShowsTheFirstUserWithHerPictureOnlyWhenAsked()
        {
            Authorise();
            Get<CheckBox>("chkGetImg").Checked = true;
            string shown = Do("btnGetUserList", "lblConsole", "USERS FOUND: 2");
            Assert.That(shown, Does.Contain("user_id: u1").And.Contain("isAdmin: True").And.Contain("UserName: anna")
                .And.Contain("Email: anna@test").And.Contain("Cognome: Rossi").And.Contain("Nome: Anna").And.Contain("Status: False"));
            // With chkGetImg checked, the shown picture must match anna's pixels.
            Assert.That(SamePixels(Picture, annaPicture), Is.True);

            Get<CheckBox>("chkGetImg").Checked = false;
            Do("btnGetUserList", "lblConsole", "USERS FOUND: 2");
            // Unchecked, the form falls back to resources/userImg.png, which Image.FromFile
            // resolves against the current directory.
            Assert.That(SamePixels(Picture, Image.FromFile("resources/userImg.png")), Is.True);
        }

        [Test]
        public void ImportUserPutsAUserOfTheCloudOnTheHmi()
        {
            Init();
            Type("txtUser", "zed");
            // zed is not in users.yaml, so the import fails naming the organisation.
            Do("btnImportUser", "lblReqStatus", "User zed is not in organization ORG-T");
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False"));
            // After a failed attempt, a valid import leaves exactly one user on the HMI, and the
            // status reports that count.
            Import("bob");
            string shown = Do("btnGetUserCreatedList", "lblConsole", "USERS CREATED FOUND: 1");
            Assert.That(shown, Does.Contain("user_id: u2").And.Contain("UserName: bob"));
            Assert.That(Text("lblReqStatus"), Does.Contain("message: 1 users imported on the HMI"));
        }

        [Test]
        public void TryUserLoginChecksTheUserAndThePassword()
        {
            Init();
            Import("bob");
            // txtUser still holds bob from Import. Only Init is needed here, because login checks
            // users imported on the HMI.
            Type("txtPwd", "pw2");
            string shown = Do("btnTryUserLogin", "lblConsole", "USER AUTH OK");
            Assert.That(shown, Does.Contain("user_id: u2").And.Contain("UserName: bob").And.Contain("Cognome: Bianchi").And.Contain("Status: True"));

            Type("txtPwd", "wrong");
            shown = Do("btnTryUserLogin", "lblConsole", "USER AUTH KO");
            Assert.That(shown, Does.Contain("ERROR: WrongPassword").And.Contain("Wrong password for user bob"));
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False").And.Contain("message: Wrong password for user bob"));

            // Anna exists in the cloud but was never imported, so her correct password still fails
            // with UserNotFound.
            Type("txtUser", "anna");
            Type("txtPwd", "pw1");
            shown = Do("btnTryUserLogin", "lblConsole", "USER AUTH KO");
            Assert.That(shown, Does.Contain("ERROR: UserNotFound").And.Contain("User anna is not imported on the HMI"));
        }

        [Test]
        public void DeleteHmiTakesTheUserOffTheHmiOnce()
        {
            Init();
            Import("bob");
            // txtUser still holds bob. The second delete fails, which shows that removal happens
            // once.
            Do("btnDeleteUserHMI", "lblReqStatus", "User bob removed from the HMI");
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: True"));
            Do("btnGetUserCreatedList", "lblConsole", "USERS CREATED FOUND: 0");
            Do("btnDeleteUserHMI", "lblReqStatus", "User bob is not on the HMI");
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False"));
        }

        [Test]
        public void DeleteCloudTakesTheUserOffTheUserList()
        {
            Authorise();
            Type("txtUser", "anna");
            // Deleting anna from the cloud drops her from users.yaml's listing, so only bob
            // remains.
            Do("btnDeleteUserCloud", "lblReqStatus", "User anna removed from the cloud");
            string shown = Do("btnGetUserList", "lblConsole", "USERS FOUND: 1");
            Assert.That(shown, Does.Contain("UserName: bob"));
        }

        [Test]
        public void FlushRedisForgetsTheAuthorisationAndTheHmiUsers()
        {
            Authorise();
            Import("bob");
            // After the flush, the SDK buttons including btnFlush itself are disabled until Init
            // runs again. After that, authorisation is gone and no imported user remains.
            Click("btnFlush");
            Assert.That(Get<Button>("btnGetUserCreatedList").Enabled, Is.False);
            Assert.That(Get<Button>("btnFlush").Enabled, Is.False);
            Init();
            Assert.That(Text("lblReqStatus"), Does.Contain("isAuth: False"));
            Do("btnGetUserCreatedList", "lblConsole", "USERS CREATED FOUND: 0");
        }
    }
}
