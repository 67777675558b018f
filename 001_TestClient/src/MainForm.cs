/*
 * A WinForms client drives an MConnectClient. The Init button creates and initializes the client
 * from a configuration file, and the other buttons call its authorization, enrollment, user,
 * import and upload methods. Most handlers move the SDK call onto a thread-pool task, block there
 * on the returned task's Result, and store that result in the shared reqStatus field. They then
 * Post a callback through the captured SynchronizationContext so the labels are updated on the UI
 * thread. refreshRequestStatus renders reqStatus into the status and log labels, and fixDisplay
 * enables the SDK buttons only while MCC is set. Activation, enrollment and upload also receive a
 * token from _cts and a Progress<Result> whose reports redraw the status, the codes and the
 * picture.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using QRCoder;
using MConnectSDK;
using NLog;

namespace TestClient
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Token source for the activation, enrollment and upload calls. Init cancels it, and each
        /// of those three handlers replaces it when it finds cancellation already requested, so the
        /// next call gets a fresh token rather than one already cancelled.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// UI-thread context captured in the constructor. Background tasks Post every control
        /// update through it, because WinForms controls may only be touched from the thread that
        /// created them.
        /// </summary>
        private readonly SynchronizationContext synchronizationContext;
        /// <summary>
        /// SDK client. It is null until Init succeeds, and it is set back to null by a failed Init
        /// or by Flush. fixDisplay bases the enabled state of every SDK button on it.
        /// </summary>
        protected MConnectClient MCC;
        /// <summary>
        /// Last result from any SDK call or progress report. It is written from thread-pool tasks
        /// and from the UI thread alike. refreshRequestStatus and fixDisplay read it to render the
        /// flags and to gate the authorize and enroll buttons.
        /// </summary>
        protected Result reqStatus;

        // PRIVATE 
        private DateTime previousTime = DateTime.Now;

        public MainForm()
        {
            // The controls must exist before myInit, which reads and writes them.
            InitializeComponent();
            myInit();
            // Current is the WinForms context of the thread building the form, which is where
            // later Posts are delivered.
            synchronizationContext = SynchronizationContext.Current;
        }
        protected void myInit()
        {
            // Starts the endless clock loop. Its task is kept only in this local and is never
            // awaited or stopped.
            var clock = updateClockAsync();
            _cts = new CancellationTokenSource();
            // With no client yet, this leaves every SDK button disabled. Init stays enabled only
            // if the conf-file box already holds text; Reset Param fills the box and calls
            // fixDisplay again.
            fixDisplay();
            lblConsole.Text = "";
        }
        private void fixDisplay()
        {
            // Init needs a non-blank configuration path. The check happens only when fixDisplay
            // runs, not while the user types.
            btnInit.Enabled = txtConfFile.Text.Trim() != "";
            // Every other SDK button follows whether a client exists.
            bool hasMCC = (MCC != null);
            btnFlush.Enabled = hasMCC;
            btnTryAuth.Enabled = hasMCC;
            btnTryEnroll.Enabled = hasMCC;

            btnGetClientStatus.Enabled = hasMCC;
            btnGetOrgCode.Enabled = hasMCC;
            
            btnGetUserList.Enabled = hasMCC;
            btnTryUserLogin.Enabled = hasMCC;
            btnGetUserCreatedList.Enabled = hasMCC;
            btnImportUser.Enabled = hasMCC;
            btnDeleteUserHMI.Enabled = hasMCC;
            btnDeleteUserCloud.Enabled = hasMCC;
            btnUploadFile.Enabled = hasMCC;

            // A status can only narrow the hasMCC setting for these two buttons, so they can be
            // disabled even while a client exists.
            if (reqStatus != null)
            {
                // Example: with a client present and IsAuth true, tryAuthorize stays disabled,
                // while tryEnroll still depends on IsHmiEnrolled alone.
                btnTryAuth.Enabled = hasMCC && !reqStatus.IsAuth;
                btnTryEnroll.Enabled = hasMCC && !reqStatus.IsHmiEnrolled;
            }
        }
        /// <summary>
        /// Runs the clock on a thread-pool thread: every 50 ms it calls UpdateUI, which decides
        /// whether to repaint. The loop has no exit, so the returned task never completes.
        /// </summary>
        async Task updateClockAsync()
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
        /// Called from the clock thread rather than the UI thread, so the label change is Posted
        /// instead of made directly.
        /// </summary>
        public void UpdateUI()
        {
            var timeNow = DateTime.Now;
            // Milliseconds is the millisecond component of the elapsed TimeSpan. With 50 ms sleeps
            // it grows roughly 50, 100, 150, 200, 250 and first exceeds 250 near 300, so the label
            // is refreshed about every 300 ms.
            if ((timeNow - previousTime).Milliseconds > 250)
            {
                try
                {
                    // The lambda captures timeNow, so the label shows the time of this check even
                    // if the callback runs later.
                    synchronizationContext.Post(new SendOrPostCallback(o =>
                    {
                        lblClock.Text = timeNow.ToString("ddd dd.MM.yyyy HH:mm:ss");
                    }), "");
                }
                catch
                {
                }
                // Moved forward only when a repaint was posted, so the next repaint waits for
                // another interval above 250 ms.
                previousTime = timeNow;
            }   // 250 ms
        }

        /// <summary>
        /// Shows a plain light-gray 200x200 bitmap in place of any QR code or user image and sets
        /// the return-data text. The Init handler calls it to clear the previous display.
        /// </summary>
        private void resetAuthData()
        {
            // DEFAULT PICTURE
            Bitmap bmp1 = new Bitmap(200, 200, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp1))
            {
                using (var brush = new SolidBrush(Color.LightGray))
                {
                    g.FillRectangle(brush, new Rectangle(0, 0, 200, 200));
                }
            }
            pictBox.Image = bmp1;
            StringBuilder st1 = new StringBuilder();
            st1.AppendLine("RESET DATA done!");
            lblRetData.Text = st1.ToString();

        }
        /// <summary>
        /// Must run on the UI thread because it writes labels. Background callers reach it through
        /// Post; progress handlers already run there.
        /// </summary>
        public void refreshRequestStatus()
        {
            // One block is used twice. It first becomes the whole status label, then gets an END
            // footer and is appended to the log label, so the log collects every refresh.
            StringBuilder stat1 = new StringBuilder();
            stat1.AppendLine($"-------------------------");
            stat1.AppendLine($"- Request Status");
            stat1.AppendLine($"-------------------------");
            // With no result yet, only the three header lines are printed.
            if (reqStatus != null)
            {
                stat1.AppendLine($"isAuth: {reqStatus.IsAuth.ToString()}");
                stat1.AppendLine($"isHmiEnrolled: {reqStatus.IsHmiEnrolled.ToString()}");
                stat1.AppendLine($"cloudConnection: {reqStatus.CloudStatusOk.ToString()}");
                stat1.AppendLine($"localConnection: {reqStatus.LocalStatusOk.ToString()}");
                stat1.AppendLine($"callSuccess: {reqStatus.CallResultOk.ToString()}");
                stat1.AppendLine($"");
                if (reqStatus.Payload != null)
                {
                    stat1.AppendLine($"message: {reqStatus.Payload.Message}");
                    stat1.AppendLine($"");
                    try
                    {
                        // A direct cast throws for any payload that is not a FilePayload. The
                        // empty catch then drops only the link line, so only upload results show a
                        // file link.
                        FilePayload uploadResult = (FilePayload)reqStatus.Payload;
                        if (uploadResult != null)
                        {
                            stat1.AppendLine($"file link: {uploadResult.uploadResults.result.link}");
                            stat1.AppendLine($"");
                        }
                    }
                    catch { }
                }
                stat1.AppendLine($"{DateTime.Now:HH.mm.ss.fff}");
                stat1.AppendLine($"-------------------------");
            }
            lblReqStatus.Text = stat1.ToString();

            stat1.AppendLine($"");
            stat1.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | END");
            stat1.AppendLine($"--------------------------------------------------");
            // += keeps the earlier text. Callers that first overwrite lblConsole.Text therefore
            // get their header followed by this block.
            lblConsole.Text += stat1.ToString();

            // Unlike fixDisplay, this ignores whether MCC is set; the two buttons follow the
            // status flags alone.
            if (reqStatus != null)
            {
                btnTryAuth.Enabled = !reqStatus.IsAuth;
                btnTryEnroll.Enabled = !reqStatus.IsHmiEnrolled;
            }

        }
        /// <summary>
        /// Redraws the picture and code labels from an activation payload. It shows a solid orange
        /// square once authorized and a green one once also enrolled. Otherwise it shows the device
        /// and user codes with a QR code of QrCode. The payload's own flags or those of reqStatus
        /// both count, and both objects are dereferenced, so neither may be null.
        /// </summary>
        private void updateAuthData(ActivationPayload authData)
        {
            // Replaces the whole log with the payload message.
            lblConsole.Text = authData.Message;  // SETTARE CONSOLE
            if (authData.HasAuth || reqStatus.IsAuth)
            {
                // completato processo
                Color auth_bckgrColor = Color.Orange;
                // Example: HasAuth true, IsEnrolled false and reqStatus.IsHmiEnrolled false give
                // an orange square and only the AUTH DONE! text.
                if (authData.IsEnrolled || reqStatus.IsHmiEnrolled)
                {
                    auth_bckgrColor = Color.Green;
                }
                Bitmap bmp1 = new Bitmap(200, 200, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(bmp1))
                {
                    using (var brush = new SolidBrush(auth_bckgrColor))
                    {
                        g.FillRectangle(brush, new Rectangle(0, 0, 200, 200));
                    }
                }

                pictBox.Image = bmp1;
                StringBuilder st1 = new StringBuilder();
                st1.AppendLine("AUTH DONE!");
                if (authData.IsEnrolled || reqStatus.IsHmiEnrolled)
                {
                    st1.AppendLine("------");
                    st1.AppendLine("ENROLLED!");
                }
                lblRetData.Text = st1.ToString();

            }
            else
            {
                // NON COMPLETATO!!!!!
                if (authData.UserCode != null && authData.UserCode != "")
                {
                    // Not authorized yet, with a user code present: show the codes, the machine id
                    // read from MCC and the QR code. With an empty code, only the log text
                    // changes.
                    lblUserCode.Text = authData.UserCode.ToString();
                    lblMachineId.Text = MCC.MachineID;
                    StringBuilder st1 = new StringBuilder();
                    st1.AppendLine("device_code:");
                    st1.AppendLine(authData.DeviceCode.ToString());
                    st1.AppendLine("");
                    st1.AppendLine("user_code:");
                    st1.AppendLine(authData.UserCode.ToString());
                    st1.AppendLine("");
                    lblRetData.Text = st1.ToString();

                    // QR CODE
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    // ECC level Q lets the code survive about a quarter of its modules being
                    // damaged. GetGraphic(5) draws each module 5 pixels wide.
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(authData.QrCode, QRCodeGenerator.ECCLevel.Q);
                    QRCode qrCode = new QRCode(qrCodeData);
                    Bitmap qrCodeImage = qrCode.GetGraphic(5);
                    pictBox.Image = qrCodeImage;

                    // The raw QR text also goes to lblUrl, so clicking that label copies the link.
                    lblUrl.Text = authData.QrCode;
                }
            }
        }

        /// <summary>
        /// Three sequential thread-pool steps: create and initialize the client, read its status if
        /// init worked, then recompute the button states. Each step blocks its pool thread on the
        /// SDK task's Result and hands UI work to Post, which keeps the UI thread free.
        /// </summary>
        async Task doInitAsync(String confFilePath)
        {
            // clessidra
            await Task.Run(() =>
            {
                // INIT
                MCC = new MConnectClient();
                // The Result read below blocks this pool thread until the SDK finishes its
                // initialization from the given path.
                var r1 = MCC.InitSDKAsync(confFilePath);

                // assegno risultato. A failed init surfaces as an AggregateException: its fault is
                // shown, and the client is dropped, so the status step is skipped and fixDisplay
                // disables the SDK buttons.
                string fault = null;
                try
                {
                    reqStatus = r1.Result;
                }
                catch (Exception ex)
                {
                    fault = ex.GetBaseException().Message;
                    MCC = null;
                    // A blank Result keeps refreshRequestStatus and fixDisplay from meeting a null
                    // status; its flags print at their defaults.
                    reqStatus = new Result();
                }

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"InitSDKAsync");
                    sb.AppendLine($"--------------------------------------------------");
                    if (fault != null)
                        sb.AppendLine(fault);
                    lblConsole.Text = sb.ToString();

                    // Appends the status block below the InitSDKAsync header set just above.
                    refreshRequestStatus();
                }), "");
            }); //-- fine task

            await Task.Run(() =>
            {
                // Skips the status read after a failed init.
                if (MCC == null)
                    return;
                var r1 = MCC.GetClientStatusAsync();
                // Blocks for the client status, which carries the auth and enrollment flags that
                // the button states depend on.
                reqStatus = r1.Result;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"GetClientStatusAsync");
                    sb.AppendLine($"--------------------------------------------------");
                    lblConsole.Text = sb.ToString();

                    refreshRequestStatus();
                }), "");
            }); //-- fine task

            // fixDisplay is queued on the UI thread behind the two callbacks posted above, so it
            // sees the final reqStatus.
            await Task.Run(() =>
            {
                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    fixDisplay();
                }), "");
            }); //-- fine task
        }  // fine doInitAsync

        /// <summary>
        /// Reads the organizationCode property off the UI thread and shows it as a log header,
        /// followed by a re-render of the unchanged reqStatus.
        /// </summary>
        async Task getOrgCode()
        {
            // clessidra
            await Task.Run(() =>
            {
                var res = MCC.organizationCode;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"ORGANIZATION CODE: " + res);
                    sb.AppendLine($"--------------------------------------------------");
                    lblConsole.Text = sb.ToString();

                    refreshRequestStatus();
                }), "");
            }); //-- fine task

        }  // fine getOrgCode

        /// <summary>
        /// Fetches the client status, blocking on a pool thread, then shows a refresh header and
        /// the new flags.
        /// </summary>
        async Task getClientStatus()
        {
            // clessidra
            await Task.Run(() =>
            {
                var r1 = MCC.GetClientStatusAsync();
                reqStatus = r1.Result;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"CLIENT INFO DATA REFRESHED");
                    sb.AppendLine($"--------------------------------------------------");
                    lblConsole.Text = sb.ToString();

                    refreshRequestStatus();
                }), "");
            }); //-- fine task

        }  // fine getClientStatus

        /// <summary>
        /// Lists users, with pictures when the img box is checked. It shows the count and the first
        /// user's fields and image; the rest of the list is only counted.
        /// </summary>
        async Task getUserList()
        {
            await Task.Run(() =>
            {
                // assegno risultato della STAMPA
                bool getPict = chkGetImg.Checked;
                var r1 = MCC.getUserListAsync(getPict);
                reqStatus = r1.Result;
                // as yields null for any other payload type, and UserList is read from the result
                // right away, so this path relies on the SDK returning a UserPayload.
                var payload = r1.Result.Payload as UserPayload;
                var users = payload.UserList;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"USERS FOUND: " + users.Count);
                    sb.AppendLine($"--------------------------------------------------");
                    if (users.Count > 0)
                    {
                        sb.AppendLine($"first user::");
                        sb.AppendLine($"user_id: {users[0].UserId}");
                        sb.AppendLine($"isAdmin: {users[0].IsAdmin}");
                        sb.AppendLine($"UserName: {users[0].Username}");
                        sb.AppendLine($"Email: {users[0].Email}");
                        sb.AppendLine($"Cognome: {users[0].Cognome}");
                        sb.AppendLine($"Nome: {users[0].Nome}");
                        sb.AppendLine($"Status: {users[0].LoginStatus.ToString()}");
                        // A user without an image gets the placeholder loaded from
                        // resources/userImg.png, resolved against the current working directory.
                        // The placeholder is stored back on the user object.
                        if (users[0].UserImage == null)
                        {
                            // caricamento da immagine vuota
                            users[0].UserImage = Image.FromFile(@"resources/userImg.png");
                        }
                        pictBox.Image = users[0].UserImage;
                    }
                    lblConsole.Text = sb.ToString();
                    // assegno status...
                    refreshRequestStatus();
                }), "");
            }); //-- fine task

        } // fine getUserList

        /// <summary>
        /// Same display as getUserList, but for the list of imported users and without the picture
        /// flag.
        /// </summary>
        async Task getUserListCreated()
        {
            await Task.Run(() =>
            {
                // assegno risultato della STAMPA
                var r1 = MCC.getUserImportedListAsync();
                // Wait and the Result read that follows both block this pool thread until the list
                // arrives.
                r1.Wait();
                reqStatus = r1.Result;
                var payload = r1.Result.Payload as UserPayload;
                var users = payload.UserList;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"USERS CREATED FOUND: " + users.Count);
                    sb.AppendLine($"--------------------------------------------------");
                    if (users.Count > 0)
                    {
                        sb.AppendLine($"first user:");
                        sb.AppendLine($"user_id: {users[0].UserId}");
                        sb.AppendLine($"isAdmin: {users[0].IsAdmin}");
                        sb.AppendLine($"UserName: {users[0].Username}");
                        sb.AppendLine($"Email: {users[0].Email}");
                        sb.AppendLine($"Cognome: {users[0].Cognome}");
                        sb.AppendLine($"Nome: {users[0].Nome}");
                        sb.AppendLine($"Status: {users[0].LoginStatus.ToString()}");
                        // Same placeholder rule as in getUserList.
                        if (users[0].UserImage == null)
                        {
                            // caricamento da immagine vuota
                            users[0].UserImage = Image.FromFile(@"resources/userImg.png");
                        }
                        pictBox.Image = users[0].UserImage;
                    }
                    lblConsole.Text = sb.ToString();

                    // assegno status...
                    refreshRequestStatus();
                }), "");
            }); //-- fine task

        } // fine getUserListCreated

        /// <summary>
        /// Success is UserAuthOk only. user1 is filled only when exactly one user comes back;
        /// otherwise its fields print as a fresh UserData. Status and image are taken from
        /// users[0], which is that fresh user1 when none comes back.
        /// </summary>
        async Task doUserLogin(String user, String pwd)
        {
            // Assigned in both branches inside the task and read by the posted callback, which is
            // queued only after the assignment.
            StringBuilder sb;
            await Task.Run(() =>
            {
                UserData user1 = new UserData();

                // Wait and Result block the pool thread. reqStatus takes the login result whether
                // or not it succeeded.
                var r1 = MCC.TryUserLogin(user,pwd);
                r1.Wait();
                reqStatus = r1.Result;
                // assegno risultato della STAMPA

                Image currImage = pictBox.Image;

                // Any reason other than UserAuthOk takes the KO branch. That branch leaves the
                // picture unchanged, because currImage still holds the current one.
                if (r1.Result.Error.Reason == UserReason.UserAuthOk)
                {
                    // OK, lo trovo...
                    var users = (r1.Result.Payload as UserPayload).UserList;
                    if (users.Count == 1)
                    {
                        user1 = users[0];
                    }
                    else if (users.Count == 0)
                    {
                        // No user came back: the empty user1 stands in for users[0] below.
                        users.Add(user1);
                    }

                    sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"USER AUTH OK");
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"");
                    sb.AppendLine($"user_id: {user1.UserId}");
                    sb.AppendLine($"isAdmin: {user1.IsAdmin}");
                    sb.AppendLine($"UserName: {user1.Username}");
                    sb.AppendLine($"Email: {user1.Email}");
                    sb.AppendLine($"Cognome: {user1.Cognome}");
                    sb.AppendLine($"Nome: {user1.Nome}");
                    sb.AppendLine($"Status: {users[0].LoginStatus.ToString()}");
                    if (users[0].UserImage == null)
                    {
                        // caricamento da immagine vuota
                        users[0].UserImage = Image.FromFile(@"resources/userImg.png");
                    }
                    // Passed to the UI thread through the callback below, where pictBox is set.
                    currImage = users[0].UserImage;

                }
                else
                {
                    sb = new StringBuilder();
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"USER AUTH KO");
                    sb.AppendLine($"--------------------------------------------------");
                    sb.AppendLine($"");
                    sb.AppendLine($"ERROR: {r1.Result.Error.Reason}");
                    sb.AppendLine($"Message: " + r1.Result.Error.message);
                    sb.AppendLine($"User/Pwd NOT found");

                }

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    pictBox.Image = currImage;
                    lblConsole.Text = sb.ToString();
                    // assegno status...
                    refreshRequestStatus();
                }), "");
            }); //-- fine task
        }

        // interfaccia 

        private void btnResetParam_Click(object sender, EventArgs e)
        {
            // Default relative file names. Init passes the trimmed conf path to InitSDKAsync, and
            // upload passes the trimmed file name to TryUpLoadFile.
            txtConfFile.Text = "mconnect.conf.yaml";
            txtUploadFile.Text = "file2upload.zip";
            // A blank Result replaces any earlier status. When a client exists, fixDisplay below
            // sets tryAuthorize and tryEnroll from this result's flags.
            reqStatus = new Result();
            lblReqStatus.Text = "";
            lblConsole.Text = "";

            // Also re-evaluates Init, now that the conf path is filled.
            fixDisplay();
        }

        /// <summary>
        /// Cancels the token given to any running activation, enrollment or upload before
        /// re-initializing. The next such handler sees the cancellation and creates a new source.
        /// </summary>
        private async void btnInit_Click(object sender, EventArgs e)
        {
            //cancel
            if (_cts != null) _cts.Cancel();

            // doInitAsync's task is stored in r1 and not awaited, so this await ends as soon as
            // init has started. The START INIT text and the gray picture appear right away.
            // doInitAsync's posted callbacks also overwrite the log, whenever they reach the UI
            // thread.
            await Task.Run(() =>
            {
                // conf file init
                var r1 = doInitAsync(txtConfFile.Text.Trim());
            }); //-- fine task
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | START INIT");
            sb.AppendLine($"");
            lblConsole.Text = sb.ToString();

            // reset dei dati visibili
            resetAuthData();
        }

        /// <summary>
        /// Starts the SDK activation with a cancellable token and a progress sink, then reads the
        /// client status once and logs a STARTING block.
        /// </summary>
        private async void btnTryAuth_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            // START 
            if (_cts.IsCancellationRequested)
                _cts = new CancellationTokenSource();

            CancellationToken token = _cts.Token;

            // progress asincrono
            IProgress<Result> progress = new Progress<Result>(value =>
            {
                // assegno risultato
                reqStatus = value;

                // A Progress<T> created on the UI thread runs this handler there, so it can touch
                // controls directly. The status block is appended first; updateAuthData then
                // replaces the log with the payload message.
                refreshRequestStatus();

                // aggiorno immagine corrente
                updateAuthData(value.Payload as ActivationPayload);
            });
            try
            {
                await Task.Run(() =>
                {
                    // The activation task is not awaited. It keeps reporting through progress
                    // while this step goes on to the status read.
                    var r1 = MCC.TryActivationAsync(token, progress);

                    var r2 = MCC.GetClientStatusAsync();
                    // Result blocks until the status arrives; a fault here surfaces as an
                    // exception caught below.
                    reqStatus = r2.Result;

                    synchronizationContext.Post(new SendOrPostCallback(o =>
                    {
                        refreshRequestStatus();
                    }), "");
                }); // fine task

            }
            catch (OperationCanceledException)
            {
                // A new builder, so the CANCELLED block stands alone in the log.
                sb = new StringBuilder();
                sb.AppendLine($"--------------------------------------------------");
                sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | CANCELLED OAuth process");
                sb.AppendLine($"--------------------------------------------------");
                lblConsole.Text = sb.ToString();

            }
            catch (Exception ex)
            {
                // The process did not start: the fault is shown in place of the STARTING block.
                sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | FAILED OAuth process: {ex.GetBaseException().Message}");
                lblConsole.Text = sb.ToString();
                return;
            }

            // Written only after the task above has returned, that is, after the status read.
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | STARTING OAuth process");
            sb.AppendLine($"--------------------------------------------------");
            lblConsole.Text = sb.ToString();
        }    // fine btnTryAuth_Click

        /// <summary>
        /// Same flow as btnTryAuth_Click, with EnrollMachineAsync in place of TryActivationAsync
        /// and ENROLL in the log text.
        /// </summary>
        private async void btnTryEnroll_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            // START 
            if (_cts.IsCancellationRequested)
                _cts = new CancellationTokenSource();

            CancellationToken token = _cts.Token;

            // progress asincrono
            IProgress<Result> progress = new Progress<Result>(value =>
            {
                // assegno risultato
                reqStatus = value;

                refreshRequestStatus();

                // aggiorno immagine corrente
                updateAuthData(value.Payload as ActivationPayload);
            });
            try
            {
                await Task.Run(() =>
                {
                    var r1 = MCC.EnrollMachineAsync(token, progress);

                    var r2 = MCC.GetClientStatusAsync();
                    reqStatus = r2.Result;

                    synchronizationContext.Post(new SendOrPostCallback(o =>
                    {
                        refreshRequestStatus();
                    }), "");

                }); // fine task

            }
            catch (OperationCanceledException)
            {
                sb = new StringBuilder();
                sb.AppendLine($"--------------------------------------------------");
                sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | CANCELLED ENROLL process");
                sb.AppendLine($"--------------------------------------------------");
                lblConsole.Text = sb.ToString();

            }
            catch (Exception ex)
            {
                // The process did not start: the fault is shown in place of the STARTING block.
                sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | FAILED ENROLL process: {ex.GetBaseException().Message}");
                lblConsole.Text = sb.ToString();
                return;
            }

            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | STARTING ENROLL process");
            sb.AppendLine($"--------------------------------------------------");
            lblConsole.Text = sb.ToString();
        }    // fine btnTryEnroll_Click

        /// <summary>
        /// getOrgCode is started inside the task and not awaited. The requested line and the text
        /// posted by getOrgCode both overwrite lblConsole.Text, in whichever order they reach the
        /// UI thread.
        /// </summary>
        private async void btnGetOrgCode_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = getOrgCode();
            }); //-- fine task
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | OrgCode requested");
            sb.AppendLine($"");
            lblConsole.Text = sb.ToString();

        }

        /// <summary>
        /// Same pattern as the org-code handler, using getUserList.
        /// </summary>
        private async void btnGetUserList_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = getUserList();
            }); //-- fine task
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | UserList requested");
            sb.AppendLine($"");
            lblConsole.Text = sb.ToString();
        }

        // user/pwd
        protected String username
        {
            get
            {
                // Trimmed, so surrounding spaces never reach TryUserLogin or setUserImported.
                return txtUser.Text.Trim();
            }
        }
        protected String passwd
        {
            get
            {
                // Trimmed as well, so a password with leading or trailing spaces is sent without
                // them.
                return txtPwd.Text.Trim();
            }
        }

        /// <summary>
        /// Reads username and passwd inside the pool task and starts doUserLogin without awaiting
        /// it. Its posted result and the requested line both set the log.
        /// </summary>
        private async void btnTryUserLogin_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = doUserLogin(this.username, this.passwd);
            }); //-- fine task
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | UserLogin requested");
            sb.AppendLine($"");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Same pattern, using getClientStatus.
        /// </summary>
        private async void btnGetClientStatus_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = getClientStatus();
            }); //-- fine task
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | ClientStatus requested");
            sb.AppendLine($"");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// After the flush the client is dropped, so fixDisplay disables every SDK button until
        /// Init runs again; reqStatus is kept.
        /// </summary>
        private void btnFlush_Click(object sender, EventArgs e)
        {
            MCC.forceRedisFlush();
            // disabilito
            MCC = null;
            fixDisplay();
        }

        /// <summary>
        /// Same pattern, using getUserListCreated.
        /// </summary>
        private async void btnGetUserCreatedList_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = getUserListCreated();
            }); //-- fine task
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"--------------------------------------------------");
            sb.AppendLine($"{DateTime.Now:HH.mm.ss.fff} | UserList CREATED requested");
            sb.AppendLine($"");
            lblConsole.Text = sb.ToString();
        }

        /// <summary>
        /// Marks the user named in the user box as imported from the HMI source. The result appears
        /// only as status, with no log header.
        /// </summary>
        private async void btnImportUser_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = MCC.setUserImported(SourceType.Hmi, username, true);
                reqStatus = r1.Result;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    refreshRequestStatus();
                }), "");
            }); //-- fine task
        }

        /// <summary>
        /// Wired to the delete HMI button. It makes the same call as import, but with false for the
        /// HMI source.
        /// </summary>
        private async void btnDeleteUser_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = MCC.setUserImported(SourceType.Hmi, username, false);
                reqStatus = r1.Result;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    refreshRequestStatus();
                }), "");
            }); //-- fine task
        }

        /// <summary>
        /// Cloud source with false: the cloud-side counterpart of the HMI delete.
        /// </summary>
        private async void btnDeleteUserCloud_Click(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                var r1 = MCC.setUserImported(SourceType.Cloud, username, false);
                reqStatus = r1.Result;

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    refreshRequestStatus();
                }), "");
            }); //-- fine task
        }

        /// <summary>
        /// Copies the displayed user code, which updateAuthData sets, and confirms with a message
        /// box. Before any activation the label still reads user_code.
        /// </summary>
        private void lblUserCode_Click(object sender, EventArgs e)
        {
            // START 
            Clipboard.SetText(lblUserCode.Text);
            MessageBox.Show("COPIED current user_code to Clipboard!\r\n" + lblUserCode.Text, "USER_CODE ACQUIRED", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Uploads the file named in the upload box with a cancellable token and a progress sink,
        /// then shows the final result. refreshRequestStatus prints the file link when the result
        /// carries a FilePayload.
        /// </summary>
        private async void btnUploadFile_Click(object sender, EventArgs e)
        {
            // Captured once, so the opening log line and the final rewrite show the same start
            // time.
            string startTime = $"Fileupload: start {DateTime.Now}{Environment.NewLine}";
            // aggiorno console
            synchronizationContext.Post(new SendOrPostCallback(o =>
            {
                // Already on the UI thread; Post only queues this write for later.
                lblConsole.Text = startTime;
            }), "");
            // START 
            if (_cts.IsCancellationRequested)
                _cts = new CancellationTokenSource();

            CancellationToken token = _cts.Token;

            // progress asincrono
            IProgress<Result> progress = new Progress<Result>(value =>
            {
                // assegno risultato
                reqStatus = value;

                refreshRequestStatus();

                // aggiorno immagine corrente, from an activation report only: an upload report
                // carries a FilePayload
                if (value.Payload is ActivationPayload authData)
                    updateAuthData(authData);
            });

            await Task.Run(() =>
            {
                // Unlike activation, this task is waited for below, so the final status is the
                // upload's own result.
                var r1 = MCC.TryUpLoadFile(token, progress, txtUploadFile.Text.Trim());

                try
                {
                    reqStatus = r1.Result;
                }
                catch (Exception ex)
                {
                    // A failed upload is logged through Log.Instance. reqStatus keeps its previous
                    // value, which is then rendered.
                    Log.Instance.Error(ex, $"Eccezione in btnUploadFile_Click");
                }

                synchronizationContext.Post(new SendOrPostCallback(o =>
                {
                    // Resets the log to the start line, so the final status block follows it
                    // directly and progress output appended meanwhile is dropped.
                    lblConsole.Text = startTime;
                    refreshRequestStatus();
                }), "");
            }); // fine task

        }    // fine btnUploadFile_Click
        /// <summary>
        /// Draws a QR code for an activation URL built from constant code and machine values,
        /// without calling the SDK. lblUrl and the code labels keep their current text.
        /// </summary>
        private void btnFakeQR_Click(object sender, EventArgs e)
        {
            var fakeCode = "GJU17-2DCH";// user_code
            var fakeMachine = "cjtfprjdv00i40xm76xmgu0ba";  // machineID
            var url = $"https://portal.example/settings/machine-settings/?nav=activation&user_code={fakeCode}&machineID={fakeMachine}";
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            QRCodeData qrCodeData = qrGenerator.CreateQrCode(url, QRCodeGenerator.ECCLevel.Q);
            QRCode qrCode = new QRCode(qrCodeData);
            Bitmap qrCodeImage = qrCode.GetGraphic(5);
            pictBox.Image = qrCodeImage;
        }
        /// <summary>
        /// Copies the activation URL that updateAuthData put in the label.
        /// </summary>
        private void lblUrl_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblUrl.Text);
            MessageBox.Show("COPIED current AUTH URL to Clipboard!\r\n" + lblUrl.Text, "AUTH URL ACQUIRED", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Copies the machine id that updateAuthData read from MCC.
        /// </summary>
        private void LblMachineId_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(lblMachineId.Text);
            MessageBox.Show("COPIED current MACHINE_ID to Clipboard!\r\n" + lblMachineId.Text, "MACHINE_ID ACQUIRED", MessageBoxButtons.OK);
        }
    }
}
