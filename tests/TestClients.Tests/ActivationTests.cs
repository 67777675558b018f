using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using QRCoder;

namespace TestClients.Tests
{
    [TestFixture(typeof(TestClient.MainForm))]
    [TestFixture(typeof(TestCliNuget.TestCliNuget))]
    public class ActivationTests<TForm> : FormDriver<TForm> where TForm : Form, new()
    {
        /// <summary>A QR code drawn at 5 pixels a module: its quiet zone, then the rings of its top-left finder.</summary>
        private static bool LooksLikeQr(Image image)
        {
            var bmp = (Bitmap)image;
            bool dark(int p) => bmp.GetPixel(p, p).GetBrightness() < 0.5;
            return bmp.Width == bmp.Height && bmp.Width % 5 == 0 && (bmp.Width / 5 - 8 - 21) % 4 == 0
                && !dark(2) && dark(22) && !dark(27) && dark(37);
        }

        [Test]
        public void TryAuthorizeShowsTheCodeAndQrUntilTheApprovalAuthorises()
        {
            Init();
            string code = StartActivation();
            Assert.That(Text("lblMachineId"), Is.EqualTo("M-T"));
            Assert.That(Text("lblUrl"), Is.EqualTo($"https://portal.test/act?nav=activation&user_code={code}&machineID=M-T"));
            Assert.That(Text("lblRetData"), Does.Contain("user_code:\r\n" + code).Or.Contain("user_code:\n" + code));
            var qr = new QRCode(new QRCodeGenerator().CreateQrCode(Text("lblUrl"), QRCodeGenerator.ECCLevel.Q)).GetGraphic(5);
            Until(() => SamePixels(Picture, qr), "drew the QR code of the URL");

            Approve(code);
            Assert.That(Get<Button>("btnTryAuth").Enabled, Is.False);
            Assert.That(((Bitmap)Picture).GetPixel(100, 100).ToArgb(), Is.EqualTo(Color.Orange.ToArgb()));
        }

        [Test]
        public void TryEnrollBeforeAuthorisationSaysSoAndLeavesTheTile()
        {
            Init();
            Image tile = Picture;
            Do("btnTryEnroll", "lblReqStatus", "is not authorised: run the activation before enrolling it");
            Assert.That(Text("lblReqStatus"), Does.Contain("isHmiEnrolled: False"));
            Assert.That(Text("lblRetData"), Does.Not.Contain("ENROLLED"));
            Assert.That(Picture, Is.SameAs(tile));
        }

        [Test]
        public void TryEnrollAfterAuthorisationEnrolsTheMachine()
        {
            Authorise();
            Click("btnTryEnroll");
            Shows("lblRetData", "ENROLLED!");
            Until(() => Text("lblReqStatus").Contains("isHmiEnrolled: True"), "showed the enrolment");
            Settle();
            Assert.That(Get<Button>("btnTryEnroll").Enabled, Is.False);
            Assert.That(((Bitmap)Picture).GetPixel(100, 100).ToArgb(), Is.EqualTo(Color.Green.ToArgb()));
        }

        [Test]
        public void InitDuringAPendingActivationStopsIt()
        {
            Init();
            string code = StartActivation();
            Init();
            File.WriteAllText(Path.Combine(Cloud, "approved", code), "");
            Settle(2500);
            Do("btnGetClientStatus", "lblConsole", "CLIENT INFO DATA REFRESHED");
            Assert.That(Text("lblReqStatus"), Does.Contain("isAuth: False"));
            Assert.That(Text("lblRetData"), Does.Not.Contain("AUTH DONE"));
        }

        [Test]
        public void TryAuthorizeWhenAlreadyAuthorisedSaysSo()
        {
            Authorise();
            Click("btnResetParam");
            Do("btnTryAuth", "lblReqStatus", "Machine M-T is already authorised");
            Assert.That(Text("lblRetData"), Does.Contain("AUTH DONE!"));
            Assert.That(Get<Button>("btnTryAuth").Enabled, Is.False);
        }

        [Test]
        public void FakeQrDrawsAQrCode()
        {
            Click("btnFakeQR");
            Assert.That(LooksLikeQr(Picture), Is.True);
        }

        [Test]
        public void ClickingTheCodeLabelsCopiesTheirText()
        {
            Init();
            StartActivation();
            foreach (var label in new[] { "lblUserCode", "lblUrl", "lblMachineId" })
            {
                string caption = ClickLabel(label);
                Assert.That(caption, Does.EndWith("ACQUIRED"));
                Assert.That(Clipboard.GetText(), Is.EqualTo(Text(label)));
            }
        }
    }
}
