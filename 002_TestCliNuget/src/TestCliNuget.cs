/*
 * Drives an MConnectSDK client from a Windows Forms window. Each button starts one SDK call on a
 * pool thread, stores the returned Result in reqStatus, and posts the rendering back to the UI
 * thread through the SynchronizationContext captured in the constructor. Init has to run first: it
 * creates MCC, and fixDisplay enables the SDK buttons only while MCC is set. Authorization,
 * enrollment and upload report through an IProgress<Result> whose callback updates reqStatus, the
 * status panel and the picture. refreshRequestStatus is the shared sink that prints reqStatus and
 * appends it to the console label, while a background loop keeps the status-strip clock ticking.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using MConnectSDK;

using QRCoder;
using System.IO;

namespace TestCliNuget
{
    public class TestCliNuget : Form
    {
        /// <summary>
        /// Cancellation source shared by authorize, enroll and upload. Init cancels it, which
        /// signals any token those operations still hold. Each of those handlers replaces it with a
        /// fresh source once cancellation has been requested, so the next operation gets a live
        /// token.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// UI-thread context. Every Post made from a pool thread or from the clock loop goes
        /// through it, because the labels and the picture box may only be touched on that thread.
        /// </summary>
        private readonly SynchronizationContext synchronizationContext;

        /// <summary>
        /// The SDK client. It is null until Init creates it, and it goes back to null when init
        /// throws or when Flush runs. fixDisplay keys every SDK button off this field.
        /// </summary>
        protected MConnectClient MCC = null;
        /// <summary>
        /// Last Result from any SDK call or progress report. It is written from pool threads and
        /// progress callbacks, and read by fixDisplay, updateAuthData and refreshRequestStatus.
        /// </summary>
        protected Result reqStatus;
        #region "timer & status"
        /// <summary>
        /// Time of the last clock post. Only the clock loop reads and writes it.
        /// </summary>
        private DateTime previousTime = DateTime.Now;
        #endregion "timer & status"

        public TestCliNuget()
        {
            // The designer builds the controls first, so that myInit can set their state and text.
            InitializeComponent();
            myInit();
            // Captured after InitializeComponent has created controls, which installs the Windows
            // Forms context on this thread; posts made later through it run on the UI thread.
            synchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Starts the clock loop, creates the first cancellation source, sets the initial button
        /// state and clears the console.
        /// </summary>
        protected void myInit()
        {
            // The clock task is kept only in this local and never awaited; its loop has no exit,
            // so it runs for the life of the process.
            Task clockOp = updateClockAsync();
            _cts = new CancellationTokenSource();
            // Here MCC and reqStatus are both null, so every SDK button is disabled; Init is
            // enabled only when the conf-file box already holds text.
            fixDisplay();
            lblConsole.Text = "";
        }

        /// <summary>
        /// Must run on the UI thread. Init depends only on a non-blank trimmed conf path; every
        /// other SDK button follows whether a client exists.
        /// </summary>
        private void fixDisplay()
        {
            btnInit.Enabled = txtConfFile.Text.Trim() != "";
            bool mccOk = (MCC != null);
            btnFlush.Enabled = mccOk;
            btnTryAuth.Enabled = mccOk;
            btnTryEnroll.Enabled = mccOk;
            btnGetClientStatus.Enabled = mccOk;
            btnGetOrgCode.Enabled = mccOk;
            btnGetUserList.Enabled = mccOk;
            btnTryUserLogin.Enabled = mccOk;
            btnGetUserCreatedList.Enabled = mccOk;
            btnImportUser.Enabled = mccOk;
            btnDeleteUserHMI.Enabled = mccOk;
            btnDeleteUserCloud.Enabled = mccOk;
            btnUploadFile.Enabled = mccOk;

            // Runs after the MCC pass, so once any status exists, authorize and enroll stay
            // enabled only while that step is not yet done. After Reset Param a fresh Result with
            // default flags enables both while a client exists.
            if (reqStatus != null)
            {
                btnTryAuth.Enabled = mccOk && !reqStatus.IsAuth;
                btnTryEnroll.Enabled = mccOk && !reqStatus.IsHmiEnrolled;
            }
        }
        /// <summary>
        /// Runs on a pool thread and wakes every 50 ms to call UpdateUI; the while(true) never
        /// exits, so the returned task never completes.
        /// </summary>
        private async Task updateClockAsync()
        {
            await Task.Run(() =>
            {
                while (true)
                {
                    Thread.Sleep(50);
                    UpdateUI();
                }
            });
        }

        /// <summary>
        /// Runs on the clock's pool thread. timeNow is read once, so the text posted to the label
        /// and the new previousTime describe the same instant.
        /// </summary>
        public void UpdateUI()
        {
            DateTime timeNow = DateTime.Now;
            // Milliseconds is the 0–999 component of the elapsed TimeSpan, not its total. The
            // label is posted only when that component is above 250; for example, 300 ms after
            // previousTime it is posted.
            if ((DateTime.Now - previousTime).Milliseconds > 250)
            {
                // Any exception raised while posting is swallowed, so the clock loop keeps
                // running.
                try
                {
                    synchronizationContext.Post(new SendOrPostCallback(o =>
                    {
                        //clock
                        lblClock.Text = timeNow.ToString("ddd dd.MM.yyyy HH:mm:ss");
                    }), "");
                }
                catch
                {

                }
                // previousTime advances only on ticks where a post was attempted.
                previousTime = timeNow;
            }
        }

        /// <summary>
        /// Called by btnInit_Click once init has been handed off. It replaces the picture with a
        /// plain 200×200 light-gray bitmap and resets the return-data text.
        /// </summary>
        private void resetAuthData()
        {
            Bitmap bmp = new Bitmap(200, 200, PixelFormat.Format24bppRgb);
            // The Graphics and the brush are disposed here; the bitmap itself is handed to
            // pictBox.
            using (Graphics gfx = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(Color.LightGray))
            {
                gfx.FillRectangle(brush, new Rectangle(0, 0, 200, 200));
            }
            pictBox.Image = bmp;
            // write the text
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("RESET DATA done!");
            lblRetData.Text = sb.ToString();

        }

        /// <summary>
        /// Touches labels, so it must run on the UI thread; every pool-thread caller reaches it
        /// through a Post. It prints reqStatus into the status label and appends the same block,
        /// with an END stamp, to the console.
        /// </summary>
        public void refreshRequestStatus()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-------------------------");
            sb.AppendLine("- Request Status");
            sb.AppendLine("-------------------------");
            // With no status yet, only the three header lines are shown.
            if (reqStatus != null)
            {
                sb.AppendLine("isAuth: " + reqStatus.IsAuth.ToString());
                sb.AppendLine("isHmiEnrolled: " + reqStatus.IsHmiEnrolled.ToString());
                sb.AppendLine("cloudConnection: " + reqStatus.CloudStatusOk.ToString());
                sb.AppendLine("localConnection: " + reqStatus.LocalStatusOk.ToString());
                sb.AppendLine("callSuccess: " + reqStatus.CallResultOk.ToString());
                sb.AppendLine("");
                if (reqStatus.Payload != null)
                {
                    sb.AppendLine("message: " + reqStatus.Payload.Message);
                    sb.AppendLine("");
                    // test link
                    try
                    {
                        // The cast throws for any payload that is not a FilePayload. The empty
                        // catch swallows that and any failure while reading the link, so the file
                        // link line appears only for upload results that carry one.
                        FilePayload fp = (FilePayload)reqStatus.Payload;
                        if (fp != null)
                        {
                            sb.AppendLine("file link: " + fp.uploadResults.result.link);
                            sb.AppendLine("");
                        }
                    }
                    catch
                    {
                        // DO nothing
                    }
                }
                sb.AppendLine(String.Format("{0:HH.mm.ss.fff}", DateTime.Now));
                sb.AppendLine("-------------------------");
            }

            // The status label gets just the status block; the builder keeps its contents for the
            // console lines below.
            lblReqStatus.Text = sb.ToString();

            #region "uitlity logging console"
            sb.AppendLine("");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | END", DateTime.Now));
            sb.AppendLine("--------------------------------------------------");
            // += appends to whatever the caller already wrote to the console, so a caller's header
            // and this status block appear together.
            lblConsole.Text += sb.ToString();
            #endregion "uitlity logging console"

            // These two states come from the flags alone, without the MCC check that fixDisplay
            // applies.
            if (reqStatus != null)
            {
                btnTryAuth.Enabled = !reqStatus.IsAuth;
                btnTryEnroll.Enabled = !reqStatus.IsHmiEnrolled;
            }
        }

        /// <summary>
        /// Runs on the UI thread from the progress callbacks, which assign reqStatus first, so
        /// reqStatus is non-null here. A set flag on either the payload or reqStatus counts as
        /// authorized or enrolled.
        /// </summary>
        private void updateAuthData(ActivationPayload authData)
        {
            // The console text is replaced by the payload message, not appended to.
            lblConsole.Text = authData.Message;
            // controllo dei risultati
            if (authData.HasAuth || reqStatus.IsAuth)
            {
                // Orange means authorized only; the colour turns green when enrollment is also
                // reported.
                Color brushColor = Color.Orange;
                if (authData.IsEnrolled || reqStatus.IsHmiEnrolled)
                {
                    brushColor = Color.Green;
                }
                Bitmap bmp = new Bitmap(200, 200, PixelFormat.Format24bppRgb);
                using (Graphics gfx = Graphics.FromImage(bmp))
                using (SolidBrush brush = new SolidBrush(brushColor))
                {
                    gfx.FillRectangle(brush, new Rectangle(0, 0, 200, 200));
                }
                pictBox.Image = bmp;
                // write the text
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("AUTH DONE!");
                if (authData.IsEnrolled || reqStatus.IsHmiEnrolled)
                {
                    sb.AppendLine("------");
                    sb.AppendLine("ENROLLED!");
                }
                lblRetData.Text = sb.ToString();

            }
            else
            {
                // check conditions - is there really an authcode?
                // check if user code is present
                if (authData.UserCode != null && authData.UserCode != "")
                {
                    lblUserCode.Text = authData.UserCode.ToString();
                    // The machine id is read from the client, not from the payload.
                    lblMachineId.Text = MCC.MachineID;
                    // render output fields
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("device_code:");
                    sb.AppendLine(authData.DeviceCode.ToString());
                    sb.AppendLine("");
                    sb.AppendLine("user_code:");
                    sb.AppendLine(authData.UserCode.ToString());
                    sb.AppendLine("");
                    lblRetData.Text = sb.ToString();

                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    // ECC level Q recovers about a quarter of damaged codewords; GetGraphic(5)
                    // draws each module as 5×5 pixels, so the bitmap size depends on the QR
                    // version chosen for the text.
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(authData.QrCode, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Bitmap qrCodeAsBitmap = qrCode.GetGraphic(5);
                    pictBox.Image = qrCodeAsBitmap;
                    // lblUrl keeps the QR text so that lblUrl_Click can copy it.
                    lblUrl.Text = authData.QrCode;
                }
            }
        }

        #region "async operations"
        /// <summary>
        /// Three pool-thread steps run in strict order because each is awaited: create and
        /// initialize the client, fetch its status, then post fixDisplay. Each step posts its own
        /// rendering, and those posts reach the UI thread in the same order.
        /// </summary>
        private async Task doInitAsync(string confFilePath)
        {
            await Task.Run(() =>
            {
                MCC = new MConnectClient();
                // CancellationToken.None means init cannot be stopped through _cts.
                Task<Result> initTask = MCC.InitSDKAsync(confFilePath, CancellationToken.None, null);
                // Blocking here is acceptable only because this runs on a pool thread; a failed
                // init surfaces as an AggregateException. Its fault is shown, and the client is
                // dropped, so the status step is skipped and fixDisplay disables the SDK buttons.
                string fault = null;
                try
                {
                    reqStatus = initTask.Result;
                }
                catch (Exception ex)
                {
                    // GetBaseException unwraps the AggregateException thrown by Result down to the
                    // innermost exception, whose message is the one shown.
                    fault = ex.GetBaseException().Message;
                    MCC = null;
                    reqStatus = new Result();
                }
                // fault is captured by the closure, so the posted lambda sees the value set above
                // even though it runs later on the UI thread.
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("InitSDKAsync");
                    sb.AppendLine("--------------------------------------------------");
                    if (fault != null)
                        sb.AppendLine(fault);
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
            await Task.Run(() =>
            {
                // A failed init has already set MCC to null, so the status fetch is skipped.
                if (MCC == null)
                    return;
                Task<Result> statusTask = MCC.GetClientStatusAsync();
                // Result blocks this pool thread until the status call completes.
                reqStatus = statusTask.Result;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("GetClientStatusAsync");
                    sb.AppendLine("--------------------------------------------------");
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
            // Queued after both earlier posts, so the buttons reflect the final MCC and reqStatus.
            await Task.Run(() =>
            {
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    fixDisplay();
                }), "");
            });
        }
        /// <summary>
        /// Reads the organization code on a pool thread and prints it. reqStatus is not changed, so
        /// the refresh reprints the previous status.
        /// </summary>
        private async Task getOrgCode()
        {
            await Task.Run(() =>
            {
                string orgCode = MCC.organizationCode;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("ORGANIZATION CODE: " + orgCode);
                    sb.AppendLine("--------------------------------------------------");
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
        }
        /// <summary>
        /// Replaces reqStatus with a fresh client status, then posts the header and the refreshed
        /// status panel.
        /// </summary>
        private async Task getClientStatus()
        {
            await Task.Run(() =>
            {
                Task<Result> statusTask = MCC.GetClientStatusAsync();
                reqStatus = statusTask.Result;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("CLIENT INFO DATA REFRESHED");
                    sb.AppendLine("--------------------------------------------------");
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
        }
        /// <summary>
        /// The img checkbox decides whether the list request asks for user images. Only the count
        /// and the first user are printed.
        /// </summary>
        private async Task getUserList()
        {
            await Task.Run(() =>
            {
                Task<Result> listTask = MCC.getUserListAsync(chkGetImg.Checked);
                reqStatus = listTask.Result;
                // The payload is assumed to be a UserPayload; reading Result a second time returns
                // the same completed result.
                List<UserData> usrList = ((UserPayload)listTask.Result.Payload).UserList;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("USERS FOUND: " + usrList.Count);
                    sb.AppendLine("--------------------------------------------------");
                    // test on first item...
                    if (usrList.Count > 0)
                    {
                        sb.AppendLine("first user::");
                        sb.AppendLine(String.Format("user_id: {0}", usrList[0].UserId));
                        sb.AppendLine(String.Format("isAdmin: {0}", usrList[0].IsAdmin));
                        sb.AppendLine(String.Format("UserName: {0}", usrList[0].Username));
                        sb.AppendLine(String.Format("Email: {0}", usrList[0].Email));
                        sb.AppendLine(String.Format("Cognome: {0}", usrList[0].Cognome));
                        sb.AppendLine(String.Format("Nome: {0}", usrList[0].Nome));
                        sb.AppendLine(String.Format("Status: {0}", usrList[0].LoginStatus.ToString()));
                        // A user without an image gets resources/userImg.png, resolved against the
                        // working directory. The loaded image is stored back into that UserData.
                        if (usrList[0].UserImage == null)
                        {
                            usrList[0].UserImage = Image.FromFile("resources/userImg.png");
                        }
                        pictBox.Image = usrList[0].UserImage;
                    }
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
        }

        /// <summary>
        /// Same rendering as getUserList, but for the list of imported users; Wait blocks until the
        /// call completes before Result is read.
        /// </summary>
        private async Task getUserListCreated()
        {
            await Task.Run(() =>
            {
                Task<Result> listTask = MCC.getUserImportedListAsync();
                listTask.Wait();
                reqStatus = listTask.Result;
                List<UserData> usrList = ((UserPayload)listTask.Result.Payload).UserList;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("USERS CREATED FOUND: " + usrList.Count);
                    sb.AppendLine("--------------------------------------------------");
                    // test on first item...
                    if (usrList.Count > 0)
                    {
                        sb.AppendLine("first user:");
                        sb.AppendLine(String.Format("user_id: {0}", usrList[0].UserId));
                        sb.AppendLine(String.Format("isAdmin: {0}", usrList[0].IsAdmin));
                        sb.AppendLine(String.Format("UserName: {0}", usrList[0].Username));
                        sb.AppendLine(String.Format("Email: {0}", usrList[0].Email));
                        sb.AppendLine(String.Format("Cognome: {0}", usrList[0].Cognome));
                        sb.AppendLine(String.Format("Nome: {0}", usrList[0].Nome));
                        sb.AppendLine(String.Format("Status: {0}", usrList[0].LoginStatus.ToString()));
                        if (usrList[0].UserImage == null)
                        {
                            usrList[0].UserImage = Image.FromFile("resources/userImg.png");
                        }
                        pictBox.Image = usrList[0].UserImage;
                    }
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
        }

        private async Task doUserLogin(string user, string pwd)
        {
            // Declared outside the lambda so that either branch can assign it before the posted
            // lambda captures it.
            StringBuilder sb;
            await Task.Run(() =>
            {
                UserData currUser = new UserData();
                Task<Result> loginTask = MCC.TryUserLogin(user, pwd);
                loginTask.Wait();
                reqStatus = loginTask.Result;
                // Keeps the current picture as the default, so a failed login leaves the picture
                // unchanged.
                Image currImage = pictBox.Image;
                // Only the NoErr reason counts as success; any other reason takes the KO branch.
                if (loginTask.Result.Error.Reason == UserReason.NoErr)
                {
                    List<UserData> usrList = ((UserPayload)loginTask.Result.Payload).UserList;
                    // When more than one user comes back, currUser stays the empty new UserData,
                    // while the status and image lines still use usrList[0].
                    if (usrList.Count == 1)
                    {
                        currUser = usrList[0];
                    }
                    else if (usrList.Count == 0)
                    {
                        // No user came back: the empty currUser stands in for usrList[0] below.
                        usrList.Add(currUser);
                    }
                    sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("USER AUTH OK");
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("");
                    sb.AppendLine(String.Format("user_id: {0}", currUser.UserId));
                    sb.AppendLine(String.Format("isAdmin: {0}", currUser.IsAdmin));
                    sb.AppendLine(String.Format("UserName: {0}", currUser.Username));
                    sb.AppendLine(String.Format("Email: {0}", currUser.Email));
                    sb.AppendLine(String.Format("Cognome: {0}", currUser.Cognome));
                    sb.AppendLine(String.Format("Nome: {0}", currUser.Nome));
                    sb.AppendLine(String.Format("Status: {0}", usrList[0].LoginStatus.ToString()));
                    if (usrList[0].UserImage == null)
                    {
                        usrList[0].UserImage = Image.FromFile("resources/userImg.png");
                    }
                    currImage = usrList[0].UserImage;
                }
                else
                {
                    sb = new StringBuilder();
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("USER AUTH KO");
                    sb.AppendLine("--------------------------------------------------");
                    sb.AppendLine("");
                    sb.AppendLine(String.Format("ERROR: {0}", loginTask.Result.Error.Reason));
                    sb.AppendLine("Message: " + loginTask.Result.Error.message);
                    sb.AppendLine("User/Pwd NOT found");
                }
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    pictBox.Image = currImage;
                    lblConsole.Text = sb.ToString();
                    refreshRequestStatus();
                }), "");
            });
        }
        #endregion "async operations"

        #region "button handlers"
        /// <summary>
        /// Restores the default conf and upload file names, replaces reqStatus with an empty Result
        /// and clears both text panels. MCC is left as it is.
        /// </summary>
        private void btnResetParam_Click(object sender, EventArgs e)
        {
            txtConfFile.Text = "mconnect.conf.yaml";
            txtUploadFile.Text = "file2upload.zip";
            reqStatus = new Result();
            lblReqStatus.Text = "";
            lblConsole.Text = "";
            fixDisplay();
        }

        private async void btnInit_Click(object sender, EventArgs e)
        {
            // Cancelling signals the tokens held by any running authorize, enroll or upload before
            // a new client is created.
            if (_cts != null) { _cts.Cancel(); }
            await Task.Run(() =>
            {
                // doInitAsync is started but its task is dropped. The await therefore returns once
                // the call has been handed off, not when init finishes.
                Task initTask = doInitAsync(txtConfFile.Text.Trim());
            });

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | START INIT", DateTime.Now));
            sb.AppendLine("");
            // The START INIT header replaces the console text; the init rendering posted later
            // replaces it again.
            lblConsole.Text = sb.ToString();
            resetAuthData();
        }

        /// <summary>
        /// The Progress object is created on the UI thread, so it captures this thread's context
        /// and its callback runs there. Each report updates reqStatus and the status panel, then
        /// redraws the auth picture or QR code.
        /// </summary>
        private async void btnTryAuth_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            // A source that has been cancelled cannot be reused, so a new one is made before
            // taking its token.
            if (_cts.IsCancellationRequested)
            {
                _cts = new CancellationTokenSource();
            }
            CancellationToken token = _cts.Token;
            IProgress<Result> progress = new Progress<Result>(value =>
            {
                reqStatus = value;
                refreshRequestStatus();
                updateAuthData((ActivationPayload)value.Payload);
            });
            try
            {
                await Task.Run(() =>
                {
                    // The activation task is not awaited; its later results reach the window only
                    // through progress reports.
                    Task<Result> activationTask = MCC.TryActivationAsync(token, progress);
                    Task<Result> statusTask = MCC.GetClientStatusAsync();
                    // Blocks the pool thread until the status call completes; a failure surfaces
                    // through the await and is handled by the catches below.
                    reqStatus = statusTask.Result;
                    synchronizationContext.Post(new SendOrPostCallback(o =>
                    {
                        refreshRequestStatus();
                    }), "");
                });
            }
            catch (OperationCanceledException)
            {
                sb = new StringBuilder();
                sb.AppendLine("--------------------------------------------------");
                sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | CANCELLED OAuth process", DateTime.Now));
                sb.AppendLine("--------------------------------------------------");
                lblConsole.Text = sb.ToString();

            }
            catch (Exception ex)
            {
                // The process did not start: the fault is shown in place of the STARTING block.
                sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | FAILED OAuth process: {1}", DateTime.Now, ex.GetBaseException().Message));
                lblConsole.Text = sb.ToString();
                return;
            }

            // Written after the status fetch returns and its refresh has been posted; this
            // replaces the console text.
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | STARTING OAuth process", DateTime.Now));
            sb.AppendLine("--------------------------------------------------");
            lblConsole.Text = sb.ToString();
        }
        /// <summary>
        /// Same pattern as btnTryAuth_Click, but it starts machine enrollment; progress reports
        /// drive the status panel and the picture.
        /// </summary>
        private async void btnTryEnroll_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            if (_cts.IsCancellationRequested)
            {
                _cts = new CancellationTokenSource();
            }
            CancellationToken token = _cts.Token;
            IProgress<Result> progress = new Progress<Result>(value =>
            {
                reqStatus = value;
                refreshRequestStatus();
                updateAuthData((ActivationPayload)value.Payload);
            });
            try
            {
                await Task.Run(() =>
                {
                    // The enrollment task is not awaited; its outcome reaches the window only
                    // through the progress callback.
                    Task<Result> enrollTask = MCC.EnrollMachineAsync(token, progress);
                    Task<Result> statusTask = MCC.GetClientStatusAsync();
                    reqStatus = statusTask.Result;
                    synchronizationContext.Post(new SendOrPostCallback(o =>
                    {
                        refreshRequestStatus();
                    }), "");
                });
            }
            catch (OperationCanceledException)
            {
                sb = new StringBuilder();
                sb.AppendLine("--------------------------------------------------");
                sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | CANCELLED ENROLL process", DateTime.Now));
                sb.AppendLine("--------------------------------------------------");
                lblConsole.Text = sb.ToString();

            }
            catch (Exception ex)
            {
                // The process did not start: the fault is shown in place of the STARTING block.
                sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | FAILED ENROLL process: {1}", DateTime.Now, ex.GetBaseException().Message));
                lblConsole.Text = sb.ToString();
                return;
            }

            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | STARTING ENROLL process", DateTime.Now));
            sb.AppendLine("--------------------------------------------------");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Starts getOrgCode and drops its task. The "requested" header is written once the start
        /// has been handed off; getOrgCode's own post later replaces it.
        /// </summary>
        private async void btnGetOrgCode_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task opTask = getOrgCode();
            });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | OrgCode requested", DateTime.Now));
            sb.AppendLine("");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Same fire-and-forget pattern as btnGetOrgCode_Click, for the user list.
        /// </summary>
        private async void btnGetUserList_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task opTask = getUserList();
            });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | UserList requested", DateTime.Now));
            sb.AppendLine("");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Trimmed user-box text, read from pool threads by the login, import and delete handlers.
        /// </summary>
        protected string username
        {
            get { return txtUser.Text.Trim(); }
        }

        /// <summary>
        /// Trimmed password-box text, passed to the login call.
        /// </summary>
        protected string passwd
        {
            get { return txtPwd.Text.Trim(); }
        }

        /// <summary>
        /// username and passwd are read inside the lambda, so their values are taken on the pool
        /// thread when the call starts.
        /// </summary>
        private async void btnTryUserLogin_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task opTask = doUserLogin(username, passwd);
            });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | UserLogin requested", DateTime.Now));
            sb.AppendLine("");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Same fire-and-forget pattern, refreshing the client status.
        /// </summary>
        private async void btnGetClientStatus_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task opTask = getClientStatus();
            });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | ClientStatus requested", DateTime.Now));
            sb.AppendLine("");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Calls forceRedisFlush and then drops the client, so fixDisplay disables every SDK button
        /// until Init runs again. The button is only enabled while MCC is set.
        /// </summary>
        private void btnFlush_Click(object sender, EventArgs e)
        {
            MCC.forceRedisFlush();
            MCC = null;
            fixDisplay();
        }
        #endregion "button handlers"

        /// <summary>
        /// Same fire-and-forget pattern, for the imported-user list.
        /// </summary>
        private async void btnGetUserCreatedList_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task opTask = getUserListCreated();
            });
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------------------------------------------");
            sb.AppendLine(String.Format("{0:HH.mm.ss.fff} | UserList CREATED requested", DateTime.Now));
            sb.AppendLine("");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Calls setUserImported with source hmi and true for the current username; no header is
        /// written, and only the status panel is refreshed.
        /// </summary>
        private async void btnImportUser_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task<Result> sendTask = MCC.setUserImported(SourceType.hmi, username, true);
                reqStatus = sendTask.Result;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    refreshRequestStatus();
                }), "");
            });
        }

        /// <summary>
        /// Wired to the delete HMI button; it sends false for the same hmi source.
        /// </summary>
        private async void btnDeleteUser_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task<Result> sendTask = MCC.setUserImported(SourceType.hmi, username, false);
                reqStatus = sendTask.Result;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    refreshRequestStatus();
                }), "");
            });
        }

        /// <summary>
        /// Sends false with the cloud source for the current username.
        /// </summary>
        private async void btnDeleteUserCloud_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                Task<Result> sendTask = MCC.setUserImported(SourceType.cloud, username, false);
                reqStatus = sendTask.Result;
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    refreshRequestStatus();
                }), "");
            });
        }

        /// <summary>
        /// Copies the user code shown by updateAuthData and confirms it in a dialog.
        /// </summary>
        private void lblUserCode_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblUserCode.Text);
            MessageBox.Show("COPIED current user_code to Clipboard!\r\n" + lblUserCode.Text, "USER_CODE ACQUIRED", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Starts an upload of the named file with progress reporting, then waits for the final
        /// Result on a pool thread and shows it.
        /// </summary>
        private async void btnUploadFile_Click(object sender, EventArgs e)
        {
            string startTime = "Fileupload: start " + DateTime.Now + Environment.NewLine;
            // Posting from the UI thread queues the update instead of running it at once.
            synchronizationContext.Post(new SendOrPostCallback(o =>
            {
                lblConsole.Text = startTime;
            }), "");
            if (_cts.IsCancellationRequested)
            {
                _cts = new CancellationTokenSource();
            }
            CancellationToken token = _cts.Token;
            // Only an activation report carries the data for updateAuthData; an upload report
            // carries a FilePayload.
            IProgress<Result> progress = new Progress<Result>(value =>
            {
                reqStatus = value;
                refreshRequestStatus();
                // The pattern match skips updateAuthData for payloads of any other type, including
                // null.
                if (value.Payload is ActivationPayload authData)
                    updateAuthData(authData);
            });
            await Task.Run(() =>
            {
                Task<Result> sendTask = MCC.TryUpLoadFile(token, progress, txtUploadFile.Text.Trim(), "");
                try
                {
                    // When the upload throws, the exception is logged and reqStatus keeps its
                    // previous value.
                    reqStatus = sendTask.Result;
                }
                catch (Exception ex)
                {
                    Log.Instance.Error(ex, "Eccezione in btnUploadFile_Click");
                }

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    // Resets the console to the start line before refreshRequestStatus appends the
                    // status block.
                    lblConsole.Text = startTime;
                    refreshRequestStatus();
                }), "");
            });

        }

        /// <summary>
        /// Renders a QR code from a fixed test string without calling the SDK, using the same ECC
        /// level and module size as updateAuthData.
        /// </summary>
        private void btnFakeQR_Click(object sender, EventArgs e)
        {
            string fakeUserCode = "GJU17-2DCH";
            string fakeMachineId = "cjtfprjdv00i40xm76xmgu0ba";
            string fakeQR = string.Format("https://stg.portal.example/app/settings/machine-settings/?nav=activation&user_code={0}&machineID={1}", fakeUserCode, fakeMachineId);
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            QRCodeData qrCodeData = qrGenerator.CreateQrCode(fakeQR, QRCodeGenerator.ECCLevel.Q);
            QRCode qrCode = new QRCode(qrCodeData);
            Bitmap qrCodeAsBitmap = qrCode.GetGraphic(5);
            pictBox.Image = qrCodeAsBitmap;
        }

        /// <summary>
        /// Copies the QR text that updateAuthData stored in lblUrl and confirms it in a dialog.
        /// </summary>
        private void lblUrl_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblUrl.Text);
            MessageBox.Show("COPIED current AUTH URL to Clipboard!\r\n" + lblUrl.Text, "AUTH URL ACQUIRED", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Copies the machine id shown by updateAuthData and confirms it in a dialog.
        /// </summary>
        private void LblMachineId_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblMachineId.Text);
            MessageBox.Show("COPIED current MACHINE_ID to Clipboard!\r\n" + lblMachineId.Text, "MACHINE_ID ACQUIRED", MessageBoxButtons.OK);
        }


        #region "designer code"
        /// <summary>
        /// Designer component container. InitializeComponent never creates it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblReqStatus;
        private System.Windows.Forms.Label lblRetData;
        private System.Windows.Forms.PictureBox pictBox;
        private System.Windows.Forms.Label lblConsole;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkGetImg;
        private System.Windows.Forms.Button btnTryEnroll;
        private System.Windows.Forms.Button btnDeleteUserCloud;
        private System.Windows.Forms.Button btnDeleteUserHMI;
        private System.Windows.Forms.Button btnImportUser;
        private System.Windows.Forms.Button btnGetUserCreatedList;
        private System.Windows.Forms.Button btnFlush;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel lblClock;
        private System.Windows.Forms.Button btnGetClientStatus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Button btnTryUserLogin;
        private System.Windows.Forms.Button btnGetUserList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMachineId;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.TextBox txtUploadFile;
        private System.Windows.Forms.Button btnUploadFile;
        private System.Windows.Forms.Label lblUserCode;
        private System.Windows.Forms.TextBox txtConfFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnGetOrgCode;
        private System.Windows.Forms.Button btnTryAuth;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnResetParam;
        private System.Windows.Forms.Button btnFakeQR;

        /// <summary>
        /// Disposes the container only for an explicit dispose, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Two group boxes hold the connection parameters and the method buttons,
        /// and a four-column table (20/20/30/30 percent) holds the status, return data, picture and
        /// console. A status strip carries the clock. The delete HMI button is wired to
        /// btnDeleteUser_Click, and the three code labels copy their text when clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblReqStatus = new System.Windows.Forms.Label();
            this.lblRetData = new System.Windows.Forms.Label();
            this.pictBox = new System.Windows.Forms.PictureBox();
            this.lblConsole = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.chkGetImg = new System.Windows.Forms.CheckBox();
            this.btnTryEnroll = new System.Windows.Forms.Button();
            this.btnDeleteUserCloud = new System.Windows.Forms.Button();
            this.btnDeleteUserHMI = new System.Windows.Forms.Button();
            this.btnImportUser = new System.Windows.Forms.Button();
            this.btnGetUserCreatedList = new System.Windows.Forms.Button();
            this.btnFlush = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.lblClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnGetClientStatus = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.btnTryUserLogin = new System.Windows.Forms.Button();
            this.btnGetUserList = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblMachineId = new System.Windows.Forms.Label();
            this.lblUrl = new System.Windows.Forms.Label();
            this.txtUploadFile = new System.Windows.Forms.TextBox();
            this.btnUploadFile = new System.Windows.Forms.Button();
            this.lblUserCode = new System.Windows.Forms.Label();
            this.txtConfFile = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnGetOrgCode = new System.Windows.Forms.Button();
            this.btnTryAuth = new System.Windows.Forms.Button();
            this.btnInit = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnResetParam = new System.Windows.Forms.Button();
            this.btnFakeQR = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Request Status";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(180, 0);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Return Data";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(358, 0);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "QR code";
            // 
            // lblReqStatus
            // 
            this.lblReqStatus.AutoSize = true;
            this.lblReqStatus.Location = new System.Drawing.Point(2, 47);
            this.lblReqStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblReqStatus.Name = "lblReqStatus";
            this.lblReqStatus.Size = new System.Drawing.Size(16, 13);
            this.lblReqStatus.TabIndex = 3;
            this.lblReqStatus.Text = "...";
            // 
            // lblRetData
            // 
            this.lblRetData.AutoSize = true;
            this.lblRetData.Location = new System.Drawing.Point(180, 47);
            this.lblRetData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRetData.Name = "lblRetData";
            this.lblRetData.Size = new System.Drawing.Size(16, 13);
            this.lblRetData.TabIndex = 4;
            this.lblRetData.Text = "...";
            // 
            // pictBox
            // 
            this.pictBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictBox.Location = new System.Drawing.Point(358, 49);
            this.pictBox.Margin = new System.Windows.Forms.Padding(2);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(263, 389);
            this.pictBox.TabIndex = 5;
            this.pictBox.TabStop = false;
            // 
            // lblConsole
            // 
            this.lblConsole.AutoSize = true;
            this.lblConsole.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConsole.ForeColor = System.Drawing.Color.Lime;
            this.lblConsole.Location = new System.Drawing.Point(625, 47);
            this.lblConsole.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblConsole.Name = "lblConsole";
            this.lblConsole.Size = new System.Drawing.Size(266, 393);
            this.lblConsole.TabIndex = 7;
            this.lblConsole.Text = "...";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblReqStatus, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblRetData, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pictBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblConsole, 3, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(9, 150);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.90909F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 89.09091F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(893, 440);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(625, 0);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "LOG";
            // 
            // chkGetImg
            // 
            this.chkGetImg.AutoSize = true;
            this.chkGetImg.Location = new System.Drawing.Point(484, 24);
            this.chkGetImg.Margin = new System.Windows.Forms.Padding(2);
            this.chkGetImg.Name = "chkGetImg";
            this.chkGetImg.Size = new System.Drawing.Size(42, 17);
            this.chkGetImg.TabIndex = 31;
            this.chkGetImg.Text = "img";
            this.chkGetImg.UseVisualStyleBackColor = true;
            // 
            // btnTryEnroll
            // 
            this.btnTryEnroll.Location = new System.Drawing.Point(192, 48);
            this.btnTryEnroll.Margin = new System.Windows.Forms.Padding(2);
            this.btnTryEnroll.Name = "btnTryEnroll";
            this.btnTryEnroll.Size = new System.Drawing.Size(83, 26);
            this.btnTryEnroll.TabIndex = 30;
            this.btnTryEnroll.Text = "tryEnroll";
            this.btnTryEnroll.UseVisualStyleBackColor = true;
            this.btnTryEnroll.Click += new System.EventHandler(this.btnTryEnroll_Click);
            // 
            // btnDeleteUserCloud
            // 
            this.btnDeleteUserCloud.Location = new System.Drawing.Point(713, 48);
            this.btnDeleteUserCloud.Margin = new System.Windows.Forms.Padding(2);
            this.btnDeleteUserCloud.Name = "btnDeleteUserCloud";
            this.btnDeleteUserCloud.Size = new System.Drawing.Size(80, 26);
            this.btnDeleteUserCloud.TabIndex = 29;
            this.btnDeleteUserCloud.Text = "delete Cloud";
            this.btnDeleteUserCloud.UseVisualStyleBackColor = true;
            this.btnDeleteUserCloud.Click += new System.EventHandler(this.btnDeleteUserCloud_Click);
            // 
            // btnDeleteUserHMI
            // 
            this.btnDeleteUserHMI.Location = new System.Drawing.Point(713, 17);
            this.btnDeleteUserHMI.Margin = new System.Windows.Forms.Padding(2);
            this.btnDeleteUserHMI.Name = "btnDeleteUserHMI";
            this.btnDeleteUserHMI.Size = new System.Drawing.Size(80, 26);
            this.btnDeleteUserHMI.TabIndex = 28;
            this.btnDeleteUserHMI.Text = "delete HMI";
            this.btnDeleteUserHMI.UseVisualStyleBackColor = true;
            this.btnDeleteUserHMI.Click += new System.EventHandler(this.btnDeleteUser_Click);
            // 
            // btnImportUser
            // 
            this.btnImportUser.Location = new System.Drawing.Point(629, 48);
            this.btnImportUser.Margin = new System.Windows.Forms.Padding(2);
            this.btnImportUser.Name = "btnImportUser";
            this.btnImportUser.Size = new System.Drawing.Size(80, 26);
            this.btnImportUser.TabIndex = 27;
            this.btnImportUser.Text = "importUser";
            this.btnImportUser.UseVisualStyleBackColor = true;
            this.btnImportUser.Click += new System.EventHandler(this.btnImportUser_Click);
            // 
            // btnGetUserCreatedList
            // 
            this.btnGetUserCreatedList.Location = new System.Drawing.Point(380, 48);
            this.btnGetUserCreatedList.Margin = new System.Windows.Forms.Padding(2);
            this.btnGetUserCreatedList.Name = "btnGetUserCreatedList";
            this.btnGetUserCreatedList.Size = new System.Drawing.Size(99, 26);
            this.btnGetUserCreatedList.TabIndex = 26;
            this.btnGetUserCreatedList.Text = "getUserCreated";
            this.btnGetUserCreatedList.UseVisualStyleBackColor = true;
            this.btnGetUserCreatedList.Click += new System.EventHandler(this.btnGetUserCreatedList_Click);
            // 
            // btnFlush
            // 
            this.btnFlush.Location = new System.Drawing.Point(92, 48);
            this.btnFlush.Margin = new System.Windows.Forms.Padding(2);
            this.btnFlush.Name = "btnFlush";
            this.btnFlush.Size = new System.Drawing.Size(83, 26);
            this.btnFlush.TabIndex = 25;
            this.btnFlush.Text = "Flush REDIS";
            this.btnFlush.UseVisualStyleBackColor = true;
            this.btnFlush.Click += new System.EventHandler(this.btnFlush_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1,
            this.lblClock});
            this.statusStrip1.Location = new System.Drawing.Point(0, 596);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.statusStrip1.Size = new System.Drawing.Size(911, 22);
            this.statusStrip1.TabIndex = 16;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(84, 17);
            this.toolStripStatusLabel1.Text = "MConnectSDK";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(75, 16);
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // lblClock
            // 
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new System.Drawing.Size(22, 17);
            this.lblClock.Text = "---";
            // 
            // btnGetClientStatus
            // 
            this.btnGetClientStatus.Location = new System.Drawing.Point(288, 17);
            this.btnGetClientStatus.Margin = new System.Windows.Forms.Padding(2);
            this.btnGetClientStatus.Name = "btnGetClientStatus";
            this.btnGetClientStatus.Size = new System.Drawing.Size(83, 26);
            this.btnGetClientStatus.TabIndex = 24;
            this.btnGetClientStatus.Text = "getClientStatus";
            this.btnGetClientStatus.UseVisualStyleBackColor = true;
            this.btnGetClientStatus.Click += new System.EventHandler(this.btnGetClientStatus_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(513, 54);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(27, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "pwd";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(541, 52);
            this.txtPwd.Margin = new System.Windows.Forms.Padding(2);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.Size = new System.Drawing.Size(76, 20);
            this.txtPwd.TabIndex = 22;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(513, 24);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(27, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "user";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(541, 21);
            this.txtUser.Margin = new System.Windows.Forms.Padding(2);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(76, 20);
            this.txtUser.TabIndex = 20;
            this.txtUser.Text = "jdoe";
            // 
            // btnTryUserLogin
            // 
            this.btnTryUserLogin.Location = new System.Drawing.Point(629, 17);
            this.btnTryUserLogin.Margin = new System.Windows.Forms.Padding(2);
            this.btnTryUserLogin.Name = "btnTryUserLogin";
            this.btnTryUserLogin.Size = new System.Drawing.Size(80, 26);
            this.btnTryUserLogin.TabIndex = 19;
            this.btnTryUserLogin.Text = "tryUserLogin";
            this.btnTryUserLogin.UseVisualStyleBackColor = true;
            this.btnTryUserLogin.Click += new System.EventHandler(this.btnTryUserLogin_Click);
            // 
            // btnGetUserList
            // 
            this.btnGetUserList.Location = new System.Drawing.Point(380, 17);
            this.btnGetUserList.Margin = new System.Windows.Forms.Padding(2);
            this.btnGetUserList.Name = "btnGetUserList";
            this.btnGetUserList.Size = new System.Drawing.Size(99, 26);
            this.btnGetUserList.TabIndex = 18;
            this.btnGetUserList.Text = "getUserList";
            this.btnGetUserList.UseVisualStyleBackColor = true;
            this.btnGetUserList.Click += new System.EventHandler(this.btnGetUserList_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.lblMachineId);
            this.groupBox1.Controls.Add(this.lblUrl);
            this.groupBox1.Controls.Add(this.txtUploadFile);
            this.groupBox1.Controls.Add(this.btnUploadFile);
            this.groupBox1.Controls.Add(this.lblUserCode);
            this.groupBox1.Controls.Add(this.txtConfFile);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(10, 5);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(892, 74);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection Parameters";
            // 
            // lblMachineId
            // 
            this.lblMachineId.AutoSize = true;
            this.lblMachineId.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblMachineId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMachineId.Location = new System.Drawing.Point(665, 17);
            this.lblMachineId.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblMachineId.Name = "lblMachineId";
            this.lblMachineId.Size = new System.Drawing.Size(84, 15);
            this.lblMachineId.TabIndex = 35;
            this.lblMachineId.Text = "machine_ID";
            this.lblMachineId.Click += new System.EventHandler(this.LblMachineId_Click);
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblUrl.Location = new System.Drawing.Point(506, 46);
            this.lblUrl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(29, 13);
            this.lblUrl.TabIndex = 34;
            this.lblUrl.Text = "URL";
            this.lblUrl.Click += new System.EventHandler(this.lblUrl_Click);
            // 
            // txtUploadFile
            // 
            this.txtUploadFile.Location = new System.Drawing.Point(340, 23);
            this.txtUploadFile.Margin = new System.Windows.Forms.Padding(2);
            this.txtUploadFile.Name = "txtUploadFile";
            this.txtUploadFile.Size = new System.Drawing.Size(149, 20);
            this.txtUploadFile.TabIndex = 32;
            // 
            // btnUploadFile
            // 
            this.btnUploadFile.Location = new System.Drawing.Point(253, 20);
            this.btnUploadFile.Margin = new System.Windows.Forms.Padding(2);
            this.btnUploadFile.Name = "btnUploadFile";
            this.btnUploadFile.Size = new System.Drawing.Size(83, 26);
            this.btnUploadFile.TabIndex = 31;
            this.btnUploadFile.Text = "Upload test -->";
            this.btnUploadFile.UseVisualStyleBackColor = true;
            this.btnUploadFile.Click += new System.EventHandler(this.btnUploadFile_Click);
            // 
            // lblUserCode
            // 
            this.lblUserCode.AutoSize = true;
            this.lblUserCode.BackColor = System.Drawing.SystemColors.Info;
            this.lblUserCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserCode.Location = new System.Drawing.Point(506, 17);
            this.lblUserCode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserCode.Name = "lblUserCode";
            this.lblUserCode.Size = new System.Drawing.Size(74, 15);
            this.lblUserCode.TabIndex = 28;
            this.lblUserCode.Text = "user_code";
            this.lblUserCode.Click += new System.EventHandler(this.lblUserCode_Click);
            // 
            // txtConfFile
            // 
            this.txtConfFile.Location = new System.Drawing.Point(77, 24);
            this.txtConfFile.Margin = new System.Windows.Forms.Padding(2);
            this.txtConfFile.Name = "txtConfFile";
            this.txtConfFile.Size = new System.Drawing.Size(172, 20);
            this.txtConfFile.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 27);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Conf File";
            // 
            // btnGetOrgCode
            // 
            this.btnGetOrgCode.Location = new System.Drawing.Point(288, 48);
            this.btnGetOrgCode.Margin = new System.Windows.Forms.Padding(2);
            this.btnGetOrgCode.Name = "btnGetOrgCode";
            this.btnGetOrgCode.Size = new System.Drawing.Size(83, 26);
            this.btnGetOrgCode.TabIndex = 17;
            this.btnGetOrgCode.Text = "getOrgCode";
            this.btnGetOrgCode.UseVisualStyleBackColor = true;
            this.btnGetOrgCode.Click += new System.EventHandler(this.btnGetOrgCode_Click);
            // 
            // btnTryAuth
            // 
            this.btnTryAuth.Location = new System.Drawing.Point(192, 17);
            this.btnTryAuth.Margin = new System.Windows.Forms.Padding(2);
            this.btnTryAuth.Name = "btnTryAuth";
            this.btnTryAuth.Size = new System.Drawing.Size(83, 26);
            this.btnTryAuth.TabIndex = 16;
            this.btnTryAuth.Text = "tryAuthorize";
            this.btnTryAuth.UseVisualStyleBackColor = true;
            this.btnTryAuth.Click += new System.EventHandler(this.btnTryAuth_Click);
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(92, 17);
            this.btnInit.Margin = new System.Windows.Forms.Padding(2);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(83, 26);
            this.btnInit.TabIndex = 15;
            this.btnInit.Text = "Init";
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.chkGetImg);
            this.groupBox2.Controls.Add(this.btnTryEnroll);
            this.groupBox2.Controls.Add(this.btnDeleteUserCloud);
            this.groupBox2.Controls.Add(this.btnDeleteUserHMI);
            this.groupBox2.Controls.Add(this.btnImportUser);
            this.groupBox2.Controls.Add(this.btnGetUserCreatedList);
            this.groupBox2.Controls.Add(this.btnFlush);
            this.groupBox2.Controls.Add(this.btnGetClientStatus);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.txtPwd);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.txtUser);
            this.groupBox2.Controls.Add(this.btnTryUserLogin);
            this.groupBox2.Controls.Add(this.btnGetUserList);
            this.groupBox2.Controls.Add(this.btnGetOrgCode);
            this.groupBox2.Controls.Add(this.btnTryAuth);
            this.groupBox2.Controls.Add(this.btnInit);
            this.groupBox2.Controls.Add(this.btnResetParam);
            this.groupBox2.Controls.Add(this.btnFakeQR);
            this.groupBox2.Location = new System.Drawing.Point(10, 67);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(892, 81);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Metodi";
            // 
            // btnResetParam
            // 
            this.btnResetParam.Location = new System.Drawing.Point(4, 17);
            this.btnResetParam.Margin = new System.Windows.Forms.Padding(2);
            this.btnResetParam.Name = "btnResetParam";
            this.btnResetParam.Size = new System.Drawing.Size(83, 26);
            this.btnResetParam.TabIndex = 14;
            this.btnResetParam.Text = "Reset Param";
            this.btnResetParam.UseVisualStyleBackColor = true;
            this.btnResetParam.Click += new System.EventHandler(this.btnResetParam_Click);
            // 
            // btnFakeQR
            // 
            this.btnFakeQR.Location = new System.Drawing.Point(4, 48);
            this.btnFakeQR.Margin = new System.Windows.Forms.Padding(2);
            this.btnFakeQR.Name = "btnFakeQR";
            this.btnFakeQR.Size = new System.Drawing.Size(83, 26);
            this.btnFakeQR.TabIndex = 32;
            this.btnFakeQR.Text = "fake QR";
            this.btnFakeQR.UseVisualStyleBackColor = true;
            this.btnFakeQR.Click += new System.EventHandler(this.btnFakeQR_Click);
            // 
            // TestCliNuget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 618);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "TestCliNuget";
            this.Text = "POC MConnect NuGet";
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
