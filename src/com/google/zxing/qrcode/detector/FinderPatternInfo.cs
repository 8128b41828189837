namespace com.google.zxing.qrcode.detector
{
    /// <summary> <p>Encapsulates information about finder patterns in an image, including the location of
    /// the three finder patterns, and their estimated module size.</p>
    /// </summary>
    public sealed class FinderPatternInfo
    {

        public FinderPattern BottomLeft
        {
            get
            {
                return bottomLeft;
            }
        }

        public FinderPattern TopLeft
        {
            get
            {
                return topLeft;
            }
        }

        public FinderPattern TopRight
        {
            get
            {
                return topRight;
            }
        }

        private FinderPattern bottomLeft;
        private FinderPattern topLeft;
        private FinderPattern topRight;

        /// <summary>
        /// The array order is fixed: index 0 is bottom-left, 1 is top-left, 2 is top-right. Callers
        /// must pass at least three entries, or an IndexOutOfRangeException is thrown.
        /// </summary>
        public FinderPatternInfo(FinderPattern[] patternCenters)
        {
            this.bottomLeft = patternCenters[0];
            this.topLeft = patternCenters[1];
            this.topRight = patternCenters[2];
        }
    }

}
