using System;

namespace com.google.zxing.common
{
	
	/// <summary> <p>Implementations of this class can, given locations of finder patterns and/or alignment patterns
	/// (if any) in an image that should represent a grid, sample an abstract grid of "cells", or "modules",
	/// pixel-by-pixel from the image. It encapsulates the
	/// nitty-gritty of sampling a grid, such as what to do when perspective distortion causes the grid
	/// to be skewed in the image, or how to deal with alignment patterns and finder patterns being at
	/// different distances than "normal" for this image, such as should be the case when the grid is actually
	/// curved in the image.</p>
	/// 
	/// <p>This class is thread-safe since it is stateless.</p>
	/// </summary>
	public abstract class GridSampler
	{
        /// <summary>
        /// 采样算法
        /// </summary>
        public abstract BitMatrix sampleGrid(BitMatrix image, int dimension, 
            float p1ToX, float p1ToY, 
            float p2ToX, float p2ToY, 
            float p3ToX, float p3ToY, 
            float p4ToX, float p4ToY, 
            float p1FromX, float p1FromY, 
            float p2FromX, float p2FromY, 
            float p3FromX, float p3FromY, 
            float p4FromX, float p4FromY);
		
        /// <summary>
        /// 采样算法
        /// </summary>
        public virtual BitMatrix sampleGrid(BitMatrix image, int dimension, PerspectiveTransform transform)
        {
            // Subclasses that do not override this overload throw on every call.
            throw new System.NotSupportedException();
        }
		
		/// <summary>
		/// One sampler is shared by all callers. Replacing it affects every later sampling.
		/// </summary>
		private static GridSampler gridSampler = new DefaultGridSampler();

        /// <summary>
        /// 实例化
        /// </summary>
		public static GridSampler Instance
		{
			get
			{
				return gridSampler;
			}
			
		}

        /// <summary>
        /// 设置采样器
        /// </summary>
        public static void setGridSampler(GridSampler newGridSampler)
		{
			// Null is rejected so Instance can never return null.
			if (newGridSampler == null)
			{
				throw new System.ArgumentException();
			}
			gridSampler = newGridSampler;
		}
		
		/// <summary> Checks a set of points that have been transformed to sample points on an image against
		/// the image's dimensions to see if the point are even within the image.
		/// 
		/// This method will actually "nudge" the endpoints back onto the image if they are found to be
		/// barely (less than 1 pixel) off the image. This accounts for imperfection in detecting the
		/// finder patterns in an image.
		/// </summary>
        protected internal static void checkAndNudgePoints(BitMatrix image, float[] points)
		{
			int width = image.Width;
			int height = image.Height;
			// Check and nudge points from start until we see some that are OK:
			bool nudged = true;
			// Points are flattened x,y pairs. Each scan stops at the first pair that needed no
			// nudge, so interior pairs are not checked.
			for (int offset = 0; offset < points.Length && nudged != false; offset += 2)
			{
				// The cast truncates toward zero. Example: x = -1.5 becomes -1 and is moved to 0,
				// but x = -0.5 becomes 0 and is left as -0.5.
				int x = (int) points[offset];
				int y = (int) points[offset + 1];
				// Anything more than one pixel outside the image fails with the shared
				// ReaderException instance.
				if (x < - 1 || x > width || y < - 1 || y > height)
				{
					throw ReaderException.Instance;
				}
				nudged = false;
				if (x == - 1)
				{
					points[offset] = 0.0f;
					nudged = true;
				}
				else if (x == width)
				{
					// A coordinate in [width, width + 1) is pulled onto the last column. Example:
					// with width 100, x = 100.4 becomes 99.
					points[offset] = width - 1;
					nudged = true;
				}
				if (y == - 1)
				{
					points[offset + 1] = 0.0f;
					nudged = true;
				}
				else if (y == height)
				{
					points[offset + 1] = height - 1;
					nudged = true;
				}
			}
			// Check and nudge points from end:
			nudged = true;
			// The same check runs from the end, because the two ends of the list are the points
			// most likely to fall just outside the image.
			for (int offset = points.Length - 2; offset >= 0 && nudged != false; offset -= 2)
			{
				int x = (int) points[offset];
				int y = (int) points[offset + 1];
				if (x < - 1 || x > width || y < - 1 || y > height)
				{
					throw ReaderException.Instance;
				}
				nudged = false;
				if (x == - 1)
				{
					points[offset] = 0.0f;
					nudged = true;
				}
				else if (x == width)
				{
					points[offset] = width - 1;
					nudged = true;
				}
				if (y == - 1)
				{
					points[offset + 1] = 0.0f;
					nudged = true;
				}
				else if (y == height)
				{
					points[offset + 1] = height - 1;
					nudged = true;
				}
			}
		}
	}
}
