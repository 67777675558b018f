/*
 * Checks how each client form starts and initialises. NUnit runs the fixture once for each form
 * type named in the two TestFixture attributes, so both forms must pass the same assertions. The
 * tests cover the idle state on opening, the parameter reset, initialisation with a good, missing
 * or malformed config, and the status and organisation code shown afterwards. Every step reaches
 * controls by name, so a control renamed in either form breaks these tests.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace TestClients.Tests
{
    [TestFixture(typeof(TestClient.MainForm))]
    [TestFixture(typeof(TestCliNuget.TestCliNuget))]
    public class StartTests<TForm> : FormDriver<TForm> where TForm : Form, new()
    {
        /// <summary>
        /// The names must exist on both forms. The opening test requires none of them to be
        /// enabled, and the good-config test requires every one of them to be enabled.
        /// </summary>
        private static readonly string[] SdkButtons = { "btnFlush", "btnTryAuth", "btnTryEnroll", "btnGetClientStatus",
            "btnGetOrgCode", "btnGetUserList", "btnTryUserLogin", "btnGetUserCreatedList", "btnImportUser", "btnDeleteUserHMI",
            "btnDeleteUserCloud", "btnUploadFile" };

        [Test]
        public void OpensWithInitDisabledAndTheClockTicking()
        {
            Assert.That(Text("txtConfFile"), Is.Empty);
            Assert.That(Get<Button>("btnInit").Enabled, Is.False);
            // Any fails on the first enabled button found, which is enough to prove that the whole
            // set starts disabled.
            Assert.That(SdkButtons.Any(b => Get<Button>(b).Enabled), Is.False);
            var clock = Get<StatusStrip>("statusStrip1").Items["lblClock"];
            // The clock starts at "---" and must change twice, first to show a time and then to
            // differ from that first reading. This proves that it keeps updating rather than being
            // set once.
            Until(() => clock.Text != "---", "showed the time");
            string first = clock.Text;
            Until(() => clock.Text != first, "ticked");
        }

        [Test]
        public void ResetParamFillsTheDefaultsAndEnablesInit()
        {
            Click("btnResetParam");
            Assert.That(Text("txtConfFile"), Is.EqualTo("mconnect.conf.yaml"));
            Assert.That(Text("txtUploadFile"), Is.EqualTo("file2upload.zip"));
            Assert.That(Get<Button>("btnInit").Enabled, Is.True);
        }

        [Test]
        public void InitWithAGoodConfigEnablesTheSdkButtons()
        {
            Init();
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: True"));
            // Filtering to the disabled buttons and asserting Is.Empty means a failure lists
            // exactly which buttons stayed off.
            Assert.That(SdkButtons.Where(b => !Get<Button>(b).Enabled), Is.Empty);
        }

        [Test]
        public void InitWithAMissingConfigFailsNamingTheFile()
        {
            // The path is built under Dir in full, so the status must quote the whole path and not
            // just the file name.
            string missing = Path.Combine(Dir, "nowhere.yaml");
            Click("btnResetParam");
            // The reset comes first because it is what enables btnInit, and the typed path then
            // replaces the default config name it filled in.
            Type("txtConfFile", missing);
            Do("btnInit", "lblReqStatus", "not initialised");
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False").And.Contain(missing));
        }

        /// <summary>
        /// The first case gives organization_code alone, so the fault names the other five keys.
        /// The second opens a YAML flow sequence with "[" and never closes it. The third has every
        /// key but gives poll_seconds a value that is not a number.
        /// </summary>
        [TestCase("organization_code: ORG-T\n", "lacks machine_id, portal_url, cloud_dir, cache_file, poll_seconds")]
        [TestCase("organization_code: [ORG-T\n", "Cannot read the config")]
        [TestCase("organization_code: O\nmachine_id: M\nportal_url: u\ncloud_dir: c\ncache_file: f\npoll_seconds: soon\n", "poll_seconds 'soon'")]
        public void InitWithABadConfigFailsNamingTheFault(string conf, string fault)
        {
            File.WriteAllText(Conf, conf);
            Click("btnResetParam");
            Type("txtConfFile", Conf);
            Do("btnInit", "lblReqStatus", fault);
            // The status must carry three things at once: the failure flag, the config path, and
            // the specific fault for that case.
            Assert.That(Text("lblReqStatus"), Does.Contain("callSuccess: False").And.Contain(Conf).And.Contain(fault));
        }

        [Test]
        public void ClientStatusAndOrgCodeShowTheConfiguredState()
        {
            Init();
            // The expected organisation and machine codes must match the config that Init loads.
            // Before any authorisation or enrolment, both of those flags read False while both
            // connections read True.
            Do("btnGetClientStatus", "lblConsole", "CLIENT INFO DATA REFRESHED");
            Assert.That(Text("lblReqStatus"), Does.Contain("isAuth: False").And.Contain("isHmiEnrolled: False")
                .And.Contain("cloudConnection: True").And.Contain("localConnection: True").And.Contain("callSuccess: True")
                .And.Contain("Machine M-T of organization ORG-T: not authorised, not enrolled"));
            Do("btnGetOrgCode", "lblConsole", "ORGANIZATION CODE: ORG-T");
        }

        [Test]
        public void StatusReportsAMissingCloudFolder()
        {
            // The cloud folder is deleted recursively before Init, so the status has to report the
            // cloud connection as lost while the local one stays up.
            Directory.Delete(Cloud, true);
            Init();
            Assert.That(Text("lblReqStatus"), Does.Contain("cloudConnection: False").And.Contain("localConnection: True"));
        }
    }
}
