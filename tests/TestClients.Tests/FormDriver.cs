using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace TestClients.Tests
{
    /// <summary>
    /// Shows one of the two real forms, clicks its controls by name and pumps its messages until
    /// the posted results show. Each test has its own folder with its own config, cloud and cache.
    /// </summary>
    [Apartment(ApartmentState.STA)]
    public abstract class FormDriver<TForm> where TForm : Form, new()
    {
        protected TForm Form;
        protected string Dir;
        /// <summary>Every text each label has shown, since the posted results can follow each other fast.</summary>
        private readonly Dictionary<string, List<string>> shown = new Dictionary<string, List<string>>();

        protected string Conf => Path.Combine(Dir, "mconnect.conf.yaml");
        protected string Cloud => Path.Combine(Dir, "cloud");

        [OneTimeSetUp]
        public void Pool()
        {
            // Each form's clock holds a pool thread for the life of the process.
            ThreadPool.SetMinThreads(100, 100);
        }

        [SetUp]
        public void OpenForm()
        {
            Environment.CurrentDirectory = TestContext.CurrentContext.TestDirectory;
            Dir = Path.Combine(Path.GetTempPath(), "mconnect-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Cloud);
            File.WriteAllText(Conf, "organization_code: ORG-T\nmachine_id: M-T\nportal_url: https://portal.test/act\n"
                + "cloud_dir: cloud\ncache_file: cache.yaml\npoll_seconds: 1\n");
            if (SynchronizationContext.Current == null)
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new TForm();
            foreach (var label in All(Form).OfType<Label>())
            {
                shown[label.Name] = new List<string>();
                label.TextChanged += (s, e) => shown[label.Name].Add(label.Text);
            }
            Form.Show();
        }

        [TearDown]
        public void CloseForm()
        {
            Form.Dispose();
            Directory.Delete(Dir, true);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        protected T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        protected string Text(string name)
        {
            return Get<Control>(name).Text;
        }

        protected Image Picture => Get<PictureBox>("pictBox").Image;

        protected static bool SamePixels(Image a, Image b)
        {
            var x = (Bitmap)a;
            var y = (Bitmap)b;
            if (x.Size != y.Size)
                return false;
            for (int i = 0; i < x.Width; i++)
                for (int j = 0; j < x.Height; j++)
                    if (x.GetPixel(i, j).ToArgb() != y.GetPixel(i, j).ToArgb())
                        return false;
            return true;
        }

        protected void Type(string name, string text)
        {
            Get<TextBox>(name).Text = text;
        }

        protected void Click(string name)
        {
            var button = Get<Button>(name);
            Assert.That(button.Enabled, name + " is disabled");
            button.PerformClick();
        }

        /// <summary>Pumps the form's messages until the condition holds, for at most ten seconds.</summary>
        protected void Until(Func<bool> condition, string what)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > end)
                    Assert.Fail($"Never {what}. Status: {Text("lblReqStatus")} Data: {Text("lblRetData")} Log: {Text("lblConsole")}");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Pumps for a while, letting what is still posted arrive.</summary>
        protected void Settle(int ms = 300)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits until the label shows the text, now or at any time since the form opened; gives the whole text.</summary>
        protected string Shows(string label, string part)
        {
            Until(() => shown[label].Any(t => t.Contains(part)), $"{label} showed '{part}'");
            return shown[label].First(t => t.Contains(part));
        }

        protected void Forget(string label)
        {
            shown[label].Clear();
        }

        /// <summary>Clicks the button and waits until the label shows the text; gives that text.</summary>
        protected string Do(string button, string label, string part)
        {
            Forget(label);
            Click(button);
            string text = Shows(label, part);
            Settle();
            return text;
        }

        /// <summary>Clicks a label, closing the message box that the click opens; gives that box's caption.</summary>
        protected string ClickLabel(string name)
        {
            string caption = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f != Form).ToList())
                {
                    caption = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get<Label>(name), new object[] { EventArgs.Empty });
            timer.Dispose();
            return caption;
        }

        /// <summary>Reset Param, then Init with the test's config, waiting for the status that follows.</summary>
        protected void Init()
        {
            Click("btnResetParam");
            Type("txtConfFile", Conf);
            Forget("lblReqStatus");
            Forget("lblRetData");
            Click("btnInit");
            Shows("lblRetData", "RESET DATA done!");
            Shows("lblReqStatus", "message: Machine M-T of organization ORG-T");
            Until(() => Get<Button>("btnGetOrgCode").Enabled, "enabled the SDK buttons");
            Settle();
        }

        /// <summary>Starts tryAuthorize and gives the user code that it shows.</summary>
        protected string StartActivation()
        {
            Click("btnTryAuth");
            Until(() => Regex.IsMatch(Text("lblUserCode"), "^[A-Z0-9]{5}-[A-Z0-9]{4}$"), "showed a user code");
            return Text("lblUserCode");
        }

        /// <summary>Approves the user code as the portal would, and waits for the authorisation to show.</summary>
        protected void Approve(string userCode)
        {
            File.WriteAllText(Path.Combine(Cloud, "approved", userCode), "");
            Shows("lblRetData", "AUTH DONE!");
            Until(() => Text("lblReqStatus").Contains("isAuth: True"), "showed the authorisation");
            Settle();
        }

        protected void Authorise()
        {
            Init();
            Approve(StartActivation());
        }
    }
}
