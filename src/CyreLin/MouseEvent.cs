using System;

namespace CyreLin
{
    [Serializable]
    public class MouseEvent:BaseCode
    {
        private MouseEventType m_type;

        public MouseEventType Type
        {
            get { return m_type; }
        }
        private int m_x;

        /// <summary>
        /// The raw value is kept as received. Each read converts it to server screen space through
        /// ScreenCapture.
        /// </summary>
        public int X
        {
            get { return ScreenCapture.GetServerX(m_x); }
        }

        private int m_y;

        public int Y
        {
            get { return ScreenCapture.GetServerY(m_y); }
        }

        public MouseEvent(MouseEventType Type, int X, int Y)
        {
            m_type = Type;
            m_x = X;
            m_y = Y;
        }
    }
}
