using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NetworkCheck.Properties;
using NetworkCheck.QRCode;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.FuncWindow.Check
{
    /// <summary>
    /// 网络故障二维码窗体(主窗体面板中显示)
    /// </summary>
    public class QRCodeForm : Form
    {
        /// <summary>
        /// Used both as the QR code's maximum size and as the picture box size, so the centred code
        /// always fits.
        /// </summary>
        private const int m_QRCodeSize = 240;

        private string m_info = "";
        private string m_errorInfo = "";
        private string m_logDetails = "";
        private NetWorkHelper m_netWork = null;

        public QRCodeForm(string url, string info, string errorInfo, string logDetails)
        {
            InitializeComponent();
            m_info = info;
            m_errorInfo = errorInfo;
            m_logDetails = logDetails;

            QRCodeSupportHelper qrCode = new QRCodeSupportHelper();
            qrCode.QrCodeMaxWidth = m_QRCodeSize;
            qrCode.QrCodeMaxHeight = m_QRCodeSize;
            qrCode.LoadQrCode(url);
            // The picture box holds the helper's bitmap; the helper itself is not kept.
            this.pic_qrcode.Image = qrCode.QrCodeBmp;
            this.lb_error.Text = errorInfo;
        }

        private void QRCodeForm_Load(object sender, EventArgs e)
        {
            Program.MainForm.SetMainTitle("检测结果：网络异常", Resources.ico_sigh, true);
            Program.SetCheckErrorResult(m_errorInfo);
            // Closing the main window while this form is shown is closing this form.
            Program.MainForm.FormClosing += MainForm_FormClosing;
            FormControlHelper.QRCodeFormHandlerAsyn(m_info, m_logDetails, m_errorInfo);
            // The listener is made on a worker thread at start-up and is null until then.
            m_netWork = Program.MainForm.NetWorkInfo;
            if (m_netWork != null)
            {
                m_netWork.OnNetworkStatusChanged += NetWork_OnNetworkStatusChanged;
                // Unsubscribed on dispose, so the listener, which outlives this form, stops
                // calling it.
                this.Disposed += delegate { m_netWork.OnNetworkStatusChanged -= NetWork_OnNetworkStatusChanged; };
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removed first, so it runs only once even if closing is cancelled and tried again.
            Program.MainForm.FormClosing -= MainForm_FormClosing;
            FormControlHelper.ReleaseMainControl();
        }

        /// <summary>
        /// When the connection comes back the form hands on once.
        /// </summary>
        private void NetWork_OnNetworkStatusChanged(object sender, NetWorkHelper.NetworkChangedEventArgs e)
        {
            // Only the change back to online matters; going offline keeps the form waiting.
            if (!e.IsNetworkAlive)
            {
                return;
            }
            // Unsubscribed before sending, so a second "alive" event cannot start another send.
            m_netWork.OnNetworkStatusChanged -= NetWork_OnNetworkStatusChanged;
            FormControlHelper.SendHandlerAsyn();
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private PictureBox pic_qrcode;
        private Label lb_scan;
        private Label lb_error;
        private PictureBox pic_line;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pic_qrcode = new PictureBox();
            this.lb_scan = new Label();
            this.lb_error = new Label();
            this.pic_line = new PictureBox();
            ((ISupportInitialize)(this.pic_qrcode)).BeginInit();
            ((ISupportInitialize)(this.pic_line)).BeginInit();
            this.SuspendLayout();

            this.pic_qrcode.BackColor = Color.White;
            this.pic_qrcode.Location = new Point(100, 10);
            this.pic_qrcode.Name = "pic_qrcode";
            this.pic_qrcode.Size = new Size(m_QRCodeSize, m_QRCodeSize);
            this.pic_qrcode.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pic_qrcode.TabStop = false;

            this.lb_scan.AutoSize = true;
            this.lb_scan.BackColor = Color.Transparent;
            this.lb_scan.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_scan.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_scan.Location = new Point(360, 70);
            this.lb_scan.Name = "lb_scan";
            this.lb_scan.Text = "请用手机扫描二维码报修";

            this.pic_line.BackgroundImage = Resources.line;
            this.pic_line.Location = new Point(360, 103);
            this.pic_line.Name = "pic_line";
            this.pic_line.Size = new Size(280, 1);
            this.pic_line.TabStop = false;

            this.lb_error.BackColor = Color.Transparent;
            this.lb_error.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lb_error.ForeColor = Color.FromArgb(51, 51, 51);
            this.lb_error.Location = new Point(360, 115);
            this.lb_error.Name = "lb_error";
            this.lb_error.Size = new Size(280, 80);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(684, 260);
            this.Controls.Add(this.pic_qrcode);
            this.Controls.Add(this.lb_scan);
            this.Controls.Add(this.pic_line);
            this.Controls.Add(this.lb_error);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "QRCodeForm";
            this.Text = "QRCodeForm";
            this.Load += new EventHandler(this.QRCodeForm_Load);
            ((ISupportInitialize)(this.pic_qrcode)).EndInit();
            ((ISupportInitialize)(this.pic_line)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
