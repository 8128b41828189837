/*
 * Shows six network repair items as numbered panel and picture-box pairs, and repairs the ticked
 * ones one after another as soon as the form loads. Load sets the count title and immediately
 * calls RepairbuttonHandler, which locks the tick boxes, marks ticked items as in progress and
 * hands ThreadRepairingInfo to ThreadHelper.Run. For each item, that method asks a check delegate
 * whether repair is needed, runs the repair delegate if so, appends the outcome to m_strOperLog
 * and marks the item done. At the end it shows the finished title, switches the single button's
 * text to a follow-up action and writes the log with the error type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;
namespace NetworkCheck.FuncWindow.Repair
{
    public class RepairMainForm : BaseUIForm
    {
        /// <summary>
        /// These texts double as states: btn_repair_Click chooses its action by comparing the
        /// button's current text against these constants.
        /// </summary>
        private const string m_BaseTitl = "需修复项";
        private const string m_RepairingTitle = "正在修复";
        private const string m_RepairAllTitle = "修复完成";
        private const string m_RepairbuttonText = "一键修复";
        private const string m_RepairOverButtonText = "再次检测";
        private const string m_alreadyRepairText = "已修复项";

        private const string m_RepairOverButtonTextSU = "返回，重新登录";

        //开始检测序列从1开始计数，如果改变这个值，一定要连带改变Designer里面的对应的控件的后缀
        private const int m_startNum = 1;
        private const string m_pic_check_name = "pic_check_";
        private const string m_pl_check_name = "pl_check_";
        /// <summary>
        /// Passed to the net-sharing and DNS checks and written with the operation log; set by the
        /// constructor or InitErrorType.
        /// </summary>
        private string m_ErrorType = "";
        private StringBuilder m_strOperLog = new StringBuilder();
        /// <summary>
        /// Keeps each anonymous toggle handler so ReleaseCheckBoxClickHandler can unsubscribe the
        /// same delegate instance later.
        /// </summary>
        private System.Collections.Generic.Dictionary<PictureBox, EventHandler> m_checkClickHandlers = new System.Collections.Generic.Dictionary<PictureBox, EventHandler>();
        /// <summary>
        /// Tags are compared through ToString, so the member names, not the numbers, decide whether
        /// an item counts as ticked.
        /// </summary>
        enum CheckBoxState
        {
            unChecked = 0,
            Checked = 1,
        }

        delegate bool RepairHandler();
        delegate bool RePairCheckHandler();
        /// <summary>
        /// Starts at 1 and is shown before it is incremented, so the first finished item shows (1);
        /// it is never reset within the form.
        /// </summary>
        private int m_AlreadyRepircount = 1;
        private RepairMainForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent must run first (via this()) so the numbered picture boxes exist
        /// before their state and handlers are set.
        /// </summary>
        public RepairMainForm(string errorType)
            : this()
        {
            this.m_ErrorType = errorType;
            InitCheckBoxState();
            InitCheckBoxClickHandler();
        }
        public void InitErrorType(string errorType)
        {
            this.m_ErrorType = errorType;
        }
        /// <summary>
        /// Replaces the designer's Tag of "2" on each found picture box with CheckBoxState.Checked,
        /// so every item starts ticked and toggles on click.
        /// </summary>
        private void InitCheckBoxState()
        {
            foreach (Control ctrl in GetControls(m_pic_check_name))
            {
                PictureBox m_ctrl = ctrl as PictureBox;
                if (m_ctrl != null)
                {
                    m_ctrl.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
                    m_ctrl.Tag = CheckBoxState.Checked;
                    EventHandler clickHandler = delegate
                    {
                        SetCheckResultInfo(m_ctrl);
                    };
                    m_checkClickHandlers[m_ctrl] = clickHandler;
                    m_ctrl.Click += clickHandler;
                }
            }
        }

        /// <summary>
        /// Tries suffixes from m_startNum up to pl_main's child count, not up to the highest
        /// suffix, and skips names that are not found. With the eight children added in
        /// InitializeComponent, suffixes 1 to 8 are tried, so a numbered control above that count
        /// would never be returned.
        /// </summary>
        private System.Collections.Generic.List<Control> GetControls(string controlName)
        {
            System.Collections.Generic.List<Control> ctrlList = new System.Collections.Generic.List<Control>();
            for (int i = m_startNum; i <= this.pl_main.Controls.Count; i++)
            {
                Control ctrl = this.pl_main.FindControl(string.Format("{0}{1}", controlName, i));
                if (ctrl != null)
                {
                    ctrlList.Add(ctrl);
                }
            }
            return ctrlList;
        }

        private Control GetControl(string controlName)
        {
            return this.pl_main.FindControl(controlName);
        }

        private void InitCheckBoxClickHandler()
        {
            ButtonHelper.EnterLeaveEffect(btn_repair, NetworkCheck.Properties.Resources.btn_repair, NetworkCheck.Properties.Resources.btn_repair_hover);
        }

        /// <summary>
        /// Unsubscribing here stops the user from changing ticks once repair has started; entries
        /// are removed so a second call does nothing.
        /// </summary>
        private void ReleaseCheckBoxClickHandler()
        {
            foreach (Control ctrl in GetControls(m_pic_check_name))
            {
                PictureBox m_ctrl = ctrl as PictureBox;
                EventHandler clickHandler;
                if (m_ctrl != null && m_checkClickHandlers.TryGetValue(m_ctrl, out clickHandler))
                {
                    m_ctrl.Click -= clickHandler;
                    m_checkClickHandlers.Remove(m_ctrl);
                }
            }
        }

        /// <summary>
        /// Toggles between ticked and unticked, swapping the image and Tag together so later Tag
        /// checks match what is shown.
        /// </summary>
        private void SetCheckResultInfo(PictureBox pic)
        {
            if (pic.Tag.ToString() == CheckBoxState.Checked.ToString())
            {
                pic.Image = NetworkCheck.Properties.Resources.btn_selecte;
                pic.Tag = CheckBoxState.unChecked;
            }
            else
            {
                pic.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
                pic.Tag = CheckBoxState.Checked;
            }
        }
        /// <summary>
        /// Non-button senders are ignored. While repair runs the text is m_RepairAllTitle, which
        /// matches no case, so clicks do nothing.
        /// </summary>
        private void btn_repair_Click(object sender, EventArgs e)
        {
            Button m_button = sender as Button;
            if (m_button == null)
            {
                return;
            }
            switch (m_button.Text)
            {
                case m_RepairbuttonText:
                    RepairbuttonHandler();
                    break;
                case m_RepairOverButtonText:
                    RepairOverButtonHandler();
                    break;
                case m_RepairOverButtonTextSU:
                    RepairOverButtonSUHandler();
                    break;
                default: break;
            }
        }

        private void RepairOverButtonSUHandler()
        {
            PipesHelper.SendSUReConnection();
            this.Close();
        }

        /// <summary>
        /// Starts the loading form through ThreadHelper.Run and then closes this form.
        /// </summary>
        private void RepairOverButtonHandler()
        {
            ThreadHelper.Run(StartLoadingForm);
            this.Close();
        }
        private void StartLoadingForm()
        {
            FormControlHelper.StartLoadingForm(false);
        }
        /// <summary>
        /// Order matters: the tick boxes are released and icons set before the worker starts, so no
        /// tick can change mid-run. The button is hidden and disabled until the run ends.
        /// </summary>
        private void RepairbuttonHandler()
        {
            this.SetMainTitle(m_RepairingTitle, NetworkCheck.Properties.Resources.ico_wait);
            this.SetRepairButton(m_RepairAllTitle, false);
            this.ReleaseCheckBoxClickHandler();
            this.SetPicBoxStarRepairImg();
            ThreadHelper.Run(ThreadRepairingInfo);
        }
        private void SetMainTitle(string title, Bitmap img = null)
        {
            this.SetRepairMainTitle(title, img);
        }
        /// <summary>
        /// Example: a count of 6 gives "需修复项(6)"; no image is passed, so the icon stays unchanged.
        /// </summary>
        private void SetMainTitle(int count)
        {
            this.SetMainTitle(string.Format("{0}({1})", m_BaseTitl, count), null);
        }
        private void SetPicBoxStarRepairImg()
        {
            foreach (Control ctrl in GetControls(m_pic_check_name))
            {
                PictureBox picBox = ctrl as PictureBox;
                if (picBox != null && picBox.Tag.ToString() == CheckBoxState.Checked.ToString())
                {
                    picBox.Image = NetworkCheck.Properties.Resources.ico_service;
                }
            }
        }

        /// <summary>
        /// Marshals onto the label's thread when needed, so both the load path and the worker can
        /// call it.
        /// </summary>
        public void SetRepairMainTitle(string result, Bitmap img)
        {
            if (this.lb_question.InvokeRequired)
            {
                this.lb_question.Invoke(new EventHandler(delegate
                {
                    SetRepairMainTitleCoreOperation(result, img);
                }));
            }
            else
            {
                SetRepairMainTitleCoreOperation(result, img);
            }
        }

        /// <summary>
        /// Puts the icon immediately left of the label at the same height. An icon 46 pixels wide
        /// next to a label at X 283 lands at X 237.
        /// </summary>
        private void SetRepairMainTitleCoreOperation(string result, Bitmap img)
        {
            this.lb_question.Text = result;
            if (img != null)
            {
                this.pic_question.BackgroundImage = img;
                this.pic_question.Size = img.Size;
                this.pic_question.Location = new Point(this.lb_question.Location.X - this.pic_question.Size.Width, this.lb_question.Location.Y);
            }
        }
        /// <summary>
        /// The whole core operation, including the check and repair delegates, is invoked on the
        /// form's thread. The caller's thread only waits for it and then sleeps between items.
        /// </summary>
        private void SetRepairLogicOperation(int panelIndex, RepairHandler handler, RePairCheckHandler checkHandler)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    SetRepairLogicOperationCoreOperation(panelIndex, handler, checkHandler);
                }));
            }
            else
            {
                SetRepairLogicOperationCoreOperation(panelIndex, handler, checkHandler);
            }
        }
        private void SetRepairLogicOperationCoreOperation(int PanelIndex, RepairHandler handler, RePairCheckHandler checkHandler)
        {
            Panel pl = (Panel)GetControl(string.Format("{0}{1}", m_pl_check_name, PanelIndex));
            PictureBox pic = (PictureBox)GetControl(string.Format("{0}{1}", m_pic_check_name, PanelIndex));
            SetRepairLogicOperationControl(PanelIndex, pl, pic, handler, checkHandler);
        }
        /// <summary>
        /// Hidden panels, missing controls and unticked items are skipped silently: nothing is
        /// logged, the icon stays and the counter does not move. A ticked item is logged and marked
        /// done even when its delegates are null or the repair returns false.
        /// </summary>
        private void SetRepairLogicOperationControl(int panelIndex, Panel panel, PictureBox pic, RepairHandler handler, RePairCheckHandler checkHandler)
        {
            if (panel == null || pic == null)
            {
                return;
            }
            if (!panel.Visible)
            {
                return;
            }
            if (pic.Tag.ToString() == CheckBoxState.unChecked.ToString())
            {
                return;
            }
            bool isRepair = false;
            bool isRepairOk = false;
            if (handler != null && checkHandler != null)
            {
                isRepair = checkHandler();//检测是否要进行此步骤修复
                if (isRepair)
                {
                    isRepairOk = handler();
                }
            }
            // Entry format is index^needed^succeeded#. For example, item 6 that needed repair and
            // succeeded gives "6^1^1#"; item 4 that needed none gives "4^0^0#".
            string strOpertionLog = string.Format("{0}^{1}^{2}#", panelIndex, isRepair == true ? 1 : 0, isRepairOk == true ? 1 : 0);
            m_strOperLog.Append(strOpertionLog);
            pic.Image = NetworkCheck.Properties.Resources.ico_ok;
            this.SetAlreadyRepirText();
        }

        /// <summary>
        /// Reads and writes the label directly, so it relies on being reached through
        /// SetRepairLogicOperation's marshalling.
        /// </summary>
        private void SetAlreadyRepirText()
        {
            this.lb_already_repair.Text = string.Format("{0}({1})", m_alreadyRepairText, m_AlreadyRepircount);
            m_AlreadyRepircount++;
        }

        public void SetRepairButton(string text, bool visible)
        {
            if (this.btn_repair.InvokeRequired)
            {
                this.btn_repair.Invoke(new EventHandler(delegate
                {
                    SetRepairButtonCoreOperation(text, visible);
                }));
            }
            else
            {
                SetRepairButtonCoreOperation(text, visible);
            }
        }

        /// <summary>
        /// Enabled always follows Visible, so a hidden button can't be clicked from the keyboard
        /// either.
        /// </summary>
        private void SetRepairButtonCoreOperation(string text, bool visible)
        {
            this.btn_repair.Text = text;
            this.btn_repair.Visible = visible;
            if (this.btn_repair.Visible)
            {
                if (!this.btn_repair.Enabled)
                {
                    this.btn_repair.Enabled = true;
                }
            }
            else
            {
                if (this.btn_repair.Enabled)
                {
                    this.btn_repair.Enabled = false;
                }
            }
        }

        #region methoed
        /// <summary>
        /// Counts every numbered panel found, whether visible or not, then starts repairing at once
        /// without waiting for a click.
        /// </summary>
        private void RepairMainForm_Load(object sender, EventArgs e)
        {
            this.SetMainTitle(GetControls(m_pl_check_name).Count);
            this.SetRepairButton(m_RepairbuttonText, true);
            this.RepairbuttonHandler();
        }
        /// <summary>
        /// Shows the item count, waits 300 ms and then shows the repair button.
        /// </summary>
        private void ThreadRunCheck()
        {
            this.SetMainTitle(GetControls(m_pl_check_name).Count);//获取需要进行修复的总数
            ThreadHelper.Sleep(300);
            this.SetRepairButton(m_RepairbuttonText, true);
        }
        /// <summary>
        /// The one-second pause after each item spaces out the visible progress between steps.
        /// </summary>
        private void ThreadRepairingInfoCoreOperation(int panelIndex, RepairHandler handler, RePairCheckHandler checkHandler)
        {
            this.SetRepairLogicOperation(panelIndex, handler, checkHandler);
            ThreadHelper.Sleep(1000);
        }
        /// <summary>
        /// The log is cleared first so a run only records its own items. Items run in the order 6,
        /// 1, 2, 3, 4, 5, which matches panel 6 being placed topmost.
        /// </summary>
        private void ThreadRepairingInfo()
        {
            m_strOperLog.Length = 0;
            //TCP协议缓存
            this.ThreadRepairingInfoCoreOperation(6, DLLRepairHelper.RepairWinSock, DLLRepairHelper.CheckWinSock);
            //网卡驱动信息修复
            this.ThreadRepairingInfoCoreOperation(1, DLLRepairHelper.RepairWifiDriver, DLLRepairHelper.CheckWifiDriver);
            //IP信息修复
            this.ThreadRepairingInfoCoreOperation(2, DLLRepairHelper.RepairIPInfo, DLLRepairHelper.CheckIPInfo);
            //本地网络共享修复
            this.ThreadRepairingInfoCoreOperation(3, DLLRepairHelper.RepairNetSharing, this.CheckNetSharing);
            //本地DNS刷新
            this.ThreadRepairingInfoCoreOperation(4, DLLRepairHelper.RepairDNS, this.CheckDNS);
            //进行网卡连接重启修复
            this.ThreadRepairingInfoCoreOperation(5, DLLRepairHelper.RepairNetCard, DLLRepairHelper.CheckNetCard);

            this.SetMainTitle(m_RepairAllTitle, NetworkCheck.Properties.Resources.ico_tick);//修复完成

            // The follow-up button sends a reconnect and closes when Setting.IsSUVersion is set
            // and SUHelper.Result has text; otherwise it reopens the loading form.
            if (Setting.IsSUVersion && !StringHelper.IsNullOrWhiteSpace(SUHelper.Result))
            {
                this.SetRepairButton(m_RepairOverButtonTextSU, true);
            }
            else
            {
                this.SetRepairButton(m_RepairOverButtonText, true);
            }

            // An empty log means no item ran, so nothing is written. Otherwise the trailing "#" is
            // dropped: "6^1^1#1^0^0#" becomes "6^1^1#1^0^0".
            if (m_strOperLog.Length > 0)
            {
                OperationLogHelper.Add(DateTimeHelper.GetDateTimeNowString(), ZenveLin.NetDetect.Core.EOperationLogType.repairLogType, m_ErrorType, m_strOperLog.ToString().Remove(m_strOperLog.Length - 1, 1));
            }
        }
        /// <summary>
        /// Wraps the library call so it fits the parameterless RePairCheckHandler delegate while
        /// passing m_ErrorType.
        /// </summary>
        private bool CheckNetSharing()
        {
            return ZenveLin.NetDetect.Core.DLLRepairHelper.CheckNetSharing(m_ErrorType);
        }
        private bool CheckDNS()
        {
            return ZenveLin.NetDetect.Core.DLLRepairHelper.CheckDNS(m_ErrorType);
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components = null;
        private PictureBox pic_question;
        private Label lb_question;
        private Label lb_already_repair;
        private Panel pl_check_2;
        private Label lb_check_2;
        private PictureBox pic_check_2;
        private Panel pl_check_1;
        private Label lb_check_1;
        private PictureBox pic_check_1;
        private Label lb_unChecked;
        private Panel pl_check_4;
        private Label lb_check_4;
        private PictureBox pic_check_4;
        private Panel pl_check_3;
        private Label lb_check_3;
        private PictureBox pic_check_3;
        private Button btn_repair;
        private Panel pl_check_6;
        private Label lb_check_6;
        private PictureBox pic_check_6;
        private Panel pl_check_5;
        private Label lb_check_5;
        private PictureBox pic_check_5;

        /// <summary>
        /// Releases designer components before the base form disposes.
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
        /// Designer layout: each pl_check_N holds lb_check_N and pic_check_N, and the suffixes must
        /// match the numbers used by ThreadRepairingInfo. The pic Tag of "2" set here is replaced
        /// at construction.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RepairMainForm));
            this.pic_question = new PictureBox();
            this.lb_question = new Label();
            this.lb_already_repair = new Label();
            this.lb_check_1 = new Label();
            this.lb_check_2 = new Label();
            this.pl_check_2 = new Panel();
            this.pic_check_2 = new PictureBox();
            this.pl_check_1 = new Panel();
            this.pic_check_1 = new PictureBox();
            this.lb_unChecked = new Label();
            this.pl_check_4 = new Panel();
            this.lb_check_4 = new Label();
            this.pic_check_4 = new PictureBox();
            this.pl_check_3 = new Panel();
            this.lb_check_3 = new Label();
            this.pic_check_3 = new PictureBox();
            this.btn_repair = new Button();
            this.pl_check_5 = new Panel();
            this.lb_check_5 = new Label();
            this.pic_check_5 = new PictureBox();
            this.pl_check_6 = new Panel();
            this.lb_check_6 = new Label();
            this.pic_check_6 = new PictureBox();
            this.pl_top.SuspendLayout();
            this.pl_main.SuspendLayout();
            this.pl_bottom.SuspendLayout();
            ((ISupportInitialize)(this.pic_logo)).BeginInit();
            ((ISupportInitialize)(this.pic_question)).BeginInit();
            this.pl_check_2.SuspendLayout();
            ((ISupportInitialize)(this.pic_check_2)).BeginInit();
            this.pl_check_1.SuspendLayout();
            ((ISupportInitialize)(this.pic_check_1)).BeginInit();
            this.pl_check_4.SuspendLayout();
            ((ISupportInitialize)(this.pic_check_4)).BeginInit();
            this.pl_check_3.SuspendLayout();
            ((ISupportInitialize)(this.pic_check_3)).BeginInit();
            this.pl_check_5.SuspendLayout();
            ((ISupportInitialize)(this.pic_check_5)).BeginInit();
            this.pl_check_6.SuspendLayout();
            ((ISupportInitialize)(this.pic_check_6)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_title
            // 
            this.lb_title.Size = new Size(115, 20);
            this.lb_title.Text = "小锐医生V2.2.1.8";
            // 
            // lb_bottom_title
            // 
            this.lb_bottom_title.Location = new Point(260, 6);
            this.lb_bottom_title.Size = new Size(180, 17);
            this.lb_bottom_title.Text = "示例机构©2014";
            // 
            // pl_top
            // 
            this.pl_top.Controls.Add(this.btn_repair);
            this.pl_top.Controls.Add(this.pic_question);
            this.pl_top.Controls.Add(this.lb_question);
            this.pl_top.Controls.SetChildIndex(this.pic_logo, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_title, 0);
            this.pl_top.Controls.SetChildIndex(this.lb_question, 0);
            this.pl_top.Controls.SetChildIndex(this.pic_question, 0);
            this.pl_top.Controls.SetChildIndex(this.btn_repair, 0);
            // 
            // pl_main
            // 
            this.pl_main.Controls.Add(this.pl_check_6);
            this.pl_main.Controls.Add(this.pl_check_5);
            this.pl_main.Controls.Add(this.pl_check_4);
            this.pl_main.Controls.Add(this.pl_check_3);
            this.pl_main.Controls.Add(this.lb_unChecked);
            this.pl_main.Controls.Add(this.lb_already_repair);
            this.pl_main.Controls.Add(this.pl_check_2);
            this.pl_main.Controls.Add(this.pl_check_1);
            // 
            // pic_question
            // 
            this.pic_question.BackColor = Color.Transparent;
            this.pic_question.BackgroundImage = NetworkCheck.Properties.Resources.ico_sigh;
            this.pic_question.Location = new Point(233, 51);
            this.pic_question.Name = "pic_question";
            this.pic_question.Size = new Size(46, 46);
            this.pic_question.TabIndex = 12;
            this.pic_question.TabStop = false;
            // 
            // lb_question
            // 
            this.lb_question.AutoSize = true;
            this.lb_question.BackColor = Color.Transparent;
            this.lb_question.Font = new Font("微软雅黑", 24F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_question.ForeColor = Color.White;
            this.lb_question.Location = new Point(283, 59);
            this.lb_question.Name = "lb_question";
            this.lb_question.Size = new Size(140, 31);
            this.lb_question.TabIndex = 13;
            this.lb_question.Text = "需修复项(0)";
            // 
            // lb_already_repair
            // 
            this.lb_already_repair.AutoSize = true;
            this.lb_already_repair.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_already_repair.Location = new Point(76, 7);
            this.lb_already_repair.Name = "lb_already_repair";
            this.lb_already_repair.Size = new Size(83, 20);
            this.lb_already_repair.TabIndex = 4;
            this.lb_already_repair.Text = "已修复项(0)";
            // 
            // lb_check_1
            // 
            this.lb_check_1.AutoSize = true;
            this.lb_check_1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_check_1.Location = new Point(99, 10);
            this.lb_check_1.Name = "lb_check_1";
            this.lb_check_1.Size = new Size(93, 20);
            this.lb_check_1.TabIndex = 1;
            this.lb_check_1.Text = "网卡驱动修复";
            // 
            // lb_check_2
            // 
            this.lb_check_2.AutoSize = true;
            this.lb_check_2.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_check_2.Location = new Point(99, 10);
            this.lb_check_2.Name = "lb_check_2";
            this.lb_check_2.Size = new Size(176, 20);
            this.lb_check_2.TabIndex = 1;
            this.lb_check_2.Text = "恢复正常上网时的IP等设置";
            // 
            // pl_check_2
            // 
            this.pl_check_2.Controls.Add(this.lb_check_2);
            this.pl_check_2.Controls.Add(this.pic_check_2);
            this.pl_check_2.Location = new Point(0, 124);
            this.pl_check_2.Name = "pl_check_2";
            this.pl_check_2.Size = new Size(700, 38);
            this.pl_check_2.TabIndex = 3;
            // 
            // pic_check_2
            // 
            this.pic_check_2.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
            this.pic_check_2.Location = new Point(76, 9);
            this.pic_check_2.Name = "pic_check_2";
            this.pic_check_2.Size = new Size(20, 20);
            this.pic_check_2.TabIndex = 0;
            this.pic_check_2.TabStop = false;
            this.pic_check_2.Tag = "2";
            // 
            // pl_check_1
            // 
            this.pl_check_1.Controls.Add(this.lb_check_1);
            this.pl_check_1.Controls.Add(this.pic_check_1);
            this.pl_check_1.Location = new Point(0, 80);
            this.pl_check_1.Name = "pl_check_1";
            this.pl_check_1.Size = new Size(700, 38);
            this.pl_check_1.TabIndex = 2;
            // 
            // pic_check_1
            // 
            this.pic_check_1.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
            this.pic_check_1.Location = new Point(76, 9);
            this.pic_check_1.Name = "pic_check_1";
            this.pic_check_1.Size = new Size(20, 20);
            this.pic_check_1.TabIndex = 0;
            this.pic_check_1.TabStop = false;
            this.pic_check_1.Tag = "2";
            // 
            // lb_unChecked
            // 
            this.lb_unChecked.AutoSize = true;
            this.lb_unChecked.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lb_unChecked.Location = new Point(92, 118);
            this.lb_unChecked.Name = "lb_unChecked";
            this.lb_unChecked.Size = new Size(490, 21);
            this.lb_unChecked.TabIndex = 100;
            this.lb_unChecked.Text = "没有找到需要修复的信息！如果还是不能上网，请扫描二维码报障。";
            this.lb_unChecked.Visible = false;
            // 
            // pl_check_4
            // 
            this.pl_check_4.Controls.Add(this.lb_check_4);
            this.pl_check_4.Controls.Add(this.pic_check_4);
            this.pl_check_4.Location = new Point(0, 212);
            this.pl_check_4.Name = "pl_check_4";
            this.pl_check_4.Size = new Size(700, 38);
            this.pl_check_4.TabIndex = 7;
            // 
            // lb_check_4
            // 
            this.lb_check_4.AutoSize = true;
            this.lb_check_4.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_check_4.Location = new Point(99, 10);
            this.lb_check_4.Name = "lb_check_4";
            this.lb_check_4.Size = new Size(95, 20);
            this.lb_check_4.TabIndex = 1;
            this.lb_check_4.Text = "DNS设置修复";
            // 
            // pic_check_4
            // 
            this.pic_check_4.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
            this.pic_check_4.Location = new Point(76, 9);
            this.pic_check_4.Name = "pic_check_4";
            this.pic_check_4.Size = new Size(20, 20);
            this.pic_check_4.TabIndex = 0;
            this.pic_check_4.TabStop = false;
            this.pic_check_4.Tag = "2";
            // 
            // pl_check_3
            // 
            this.pl_check_3.Controls.Add(this.lb_check_3);
            this.pl_check_3.Controls.Add(this.pic_check_3);
            this.pl_check_3.Location = new Point(0, 168);
            this.pl_check_3.Name = "pl_check_3";
            this.pl_check_3.Size = new Size(700, 38);
            this.pl_check_3.TabIndex = 6;
            // 
            // lb_check_3
            // 
            this.lb_check_3.AutoSize = true;
            this.lb_check_3.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_check_3.Location = new Point(99, 10);
            this.lb_check_3.Name = "lb_check_3";
            this.lb_check_3.Size = new Size(93, 20);
            this.lb_check_3.TabIndex = 1;
            this.lb_check_3.Text = "本地连接修复";
            // 
            // pic_check_3
            // 
            this.pic_check_3.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
            this.pic_check_3.Location = new Point(76, 9);
            this.pic_check_3.Name = "pic_check_3";
            this.pic_check_3.Size = new Size(20, 20);
            this.pic_check_3.TabIndex = 0;
            this.pic_check_3.TabStop = false;
            this.pic_check_3.Tag = "2";
            // 
            // btn_repair
            // 
            this.btn_repair.BackColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.BackgroundImage = NetworkCheck.Properties.Resources.btn_repair;
            this.btn_repair.FlatAppearance.BorderColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.FlatAppearance.BorderSize = 0;
            this.btn_repair.FlatAppearance.MouseDownBackColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.FlatAppearance.MouseOverBackColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.FlatStyle = FlatStyle.Flat;
            this.btn_repair.Font = new Font("微软雅黑", 14F);
            this.btn_repair.ForeColor = Color.FromArgb(22, 146, 213);
            this.btn_repair.Location = new Point(446, 48);
            this.btn_repair.Margin = new Padding(0);
            this.btn_repair.Name = "btn_repair";
            this.btn_repair.Size = new Size(174, 56);
            this.btn_repair.TabIndex = 15;
            this.btn_repair.Text = "一键修复";
            this.btn_repair.UseVisualStyleBackColor = false;
            this.btn_repair.Visible = false;
            this.btn_repair.Click += new EventHandler(this.btn_repair_Click);
            // 
            // pl_check_5
            // 
            this.pl_check_5.Controls.Add(this.lb_check_5);
            this.pl_check_5.Controls.Add(this.pic_check_5);
            this.pl_check_5.Location = new Point(0, 256);
            this.pl_check_5.Name = "pl_check_5";
            this.pl_check_5.Size = new Size(700, 38);
            this.pl_check_5.TabIndex = 7;
            // 
            // lb_check_5
            // 
            this.lb_check_5.AutoSize = true;
            this.lb_check_5.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_check_5.Location = new Point(99, 10);
            this.lb_check_5.Name = "lb_check_5";
            this.lb_check_5.Size = new Size(65, 20);
            this.lb_check_5.TabIndex = 1;
            this.lb_check_5.Text = "网卡重启";
            // 
            // pic_check_5
            // 
            this.pic_check_5.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
            this.pic_check_5.Location = new Point(76, 9);
            this.pic_check_5.Name = "pic_check_5";
            this.pic_check_5.Size = new Size(20, 20);
            this.pic_check_5.TabIndex = 0;
            this.pic_check_5.TabStop = false;
            this.pic_check_5.Tag = "2";
            // 
            // pl_check_6
            // 
            this.pl_check_6.Controls.Add(this.lb_check_6);
            this.pl_check_6.Controls.Add(this.pic_check_6);
            this.pl_check_6.Location = new Point(0, 36);
            this.pl_check_6.Name = "pl_check_6";
            this.pl_check_6.Size = new Size(700, 38);
            this.pl_check_6.TabIndex = 7;
            // 
            // lb_check_6
            // 
            this.lb_check_6.AutoSize = true;
            this.lb_check_6.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_check_6.Location = new Point(99, 10);
            this.lb_check_6.Name = "lb_check_6";
            this.lb_check_6.Size = new Size(107, 20);
            this.lb_check_6.TabIndex = 1;
            this.lb_check_6.Text = "网络环境初始化";
            // 
            // pic_check_6
            // 
            this.pic_check_6.Image = NetworkCheck.Properties.Resources.btn_selecte_tick;
            this.pic_check_6.Location = new Point(76, 9);
            this.pic_check_6.Name = "pic_check_6";
            this.pic_check_6.Size = new Size(20, 20);
            this.pic_check_6.TabIndex = 0;
            this.pic_check_6.TabStop = false;
            this.pic_check_6.Tag = "2";
            // 
            // RepairMainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(700, 500);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RepairMainForm";
            this.Text = "尝试自我修复";
            this.Load += new EventHandler(this.RepairMainForm_Load);
            this.pl_top.ResumeLayout(false);
            this.pl_top.PerformLayout();
            this.pl_main.ResumeLayout(false);
            this.pl_main.PerformLayout();
            this.pl_bottom.ResumeLayout(false);
            this.pl_bottom.PerformLayout();
            ((ISupportInitialize)(this.pic_logo)).EndInit();
            ((ISupportInitialize)(this.pic_question)).EndInit();
            this.pl_check_2.ResumeLayout(false);
            this.pl_check_2.PerformLayout();
            ((ISupportInitialize)(this.pic_check_2)).EndInit();
            this.pl_check_1.ResumeLayout(false);
            this.pl_check_1.PerformLayout();
            ((ISupportInitialize)(this.pic_check_1)).EndInit();
            this.pl_check_4.ResumeLayout(false);
            this.pl_check_4.PerformLayout();
            ((ISupportInitialize)(this.pic_check_4)).EndInit();
            this.pl_check_3.ResumeLayout(false);
            this.pl_check_3.PerformLayout();
            ((ISupportInitialize)(this.pic_check_3)).EndInit();
            this.pl_check_5.ResumeLayout(false);
            this.pl_check_5.PerformLayout();
            ((ISupportInitialize)(this.pic_check_5)).EndInit();
            this.pl_check_6.ResumeLayout(false);
            this.pl_check_6.PerformLayout();
            ((ISupportInitialize)(this.pic_check_6)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
