/*
 * A rating window. The constructor fills the handler and duration labels, wires hover images and
 * click handlers onto two picture-box buttons, and parks a small image for a timer animation. The
 * first choice wins: a good or bad click, or closing the form (sent as ignore), submits one rating
 * on a background thread and changes the title. A good click also starts the image rising 10 px
 * per 100 ms tick.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenveLin.NetDetect.Core;

namespace NetworkCheck.FuncWindow
{
    public partial class CommentForm : BaseUIForm
    {
        /// <summary>
        /// Original spot of the rising image; Point.Empty means it has not been captured yet.
        /// </summary>
        Point m_picJiaPoint = Point.Empty;
        public CommentForm()
        {
            InitializeComponent();
            InitButtonHandler();
            InitTextInfo();
            InitSetWorkingArea();
            InitTimeClock();
        }
        /// <summary>
        /// Closing always shows the popup, but sends ignore only if no button was clicked first,
        /// because of the one-shot guard.
        /// </summary>
        private void InitButtonHandler()
        {
            ButtonHelper.InitPictureBox(btn_bad, Properties.Resources.btn_tucao, Properties.Resources.btn_tucao_hover);
            ButtonHelper.InitPictureBox(btn_good, Properties.Resources.btn_praise, Properties.Resources.btn_praise_hover);
            btn_good.Click += delegate
            {
                SendButtonClickResultAsyn(ESubmitCommentType.good);
                start();
            };
            btn_bad.Click += delegate { SendButtonClickResultAsyn(ESubmitCommentType.bad); };
            this.FormClosing += delegate
            {
                SendButtonClickResultAsyn(ESubmitCommentType.ignore);
                FormHelper.ShowPopUpClearComment();
            };
            btn_good.BringToFront();
        }
        /// <summary>
        /// Set on the first submission and never cleared, so later clicks or closing send nothing
        /// more.
        /// </summary>
        private bool m_IsComment = false;
        private void SendButtonClickResultAsyn(ESubmitCommentType type)
        {
            if (m_IsComment) return;
            m_IsComment = true;
            SetTitleChange();

            ThreadHelper.Run(SendButtonClickResult, type);
        }
        private void SendButtonClickResult(object type)
        {
            // The enum is sent as its integer value written as text.
            CommentHelper.SendComment(((int)type).ToString());
        }
        private void InitTextInfo()
        {
            // The designer texts hold a {0} placeholder, so formatting works only once.
            lb_opername.Text = string.Format(lb_opername.Text, InputHelper.GetOperName());
            lb_operTime.Text = string.Format(lb_operTime.Text, InputHelper.GetOperTime());
            if (!pictureBox1.Visible)
            {
                pictureBox1.Visible = true;
            }
        }
        private void SetTitleChange()
        {
            this.lb_MainTitle.Text = "感谢您对小锐医生的支持";
            pictureBox1.Visible = false;
        }
        private void InitTimeClock()
        {
            this.alerttimer.Tick += new System.EventHandler(this.alerttimer_Tick);
        }
        private void InitSetWorkingArea()
        {
            pic_jia1.Visible = false;
            if (m_picJiaPoint == Point.Empty)
            {
                m_picJiaPoint = pic_jia1.Location;
            }
            pic_jia1.Location = m_picJiaPoint;
            alerttimer.Stop();
        }
        private void alerttimer_Tick(object sender, System.EventArgs e)
        {
            // With the button's height of 124, the image moves up on 13 ticks (offsets 0 to 120),
            // then resets at offset 130.
            if (m_picJiaPoint.Y - pic_jia1.Location.Y < btn_good.Height)
            {
                pic_jia1.SetBounds(pic_jia1.Location.X, pic_jia1.Location.Y - 10, pic_jia1.Width, pic_jia1.Height);
            }
            else
            {
                InitSetWorkingArea();
            }
        }
        public void start()
        {
            pic_jia1.Visible=true;
            alerttimer.Start();
            alerttimer.Interval = 100;
        }
    }
}
