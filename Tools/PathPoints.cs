using System;
using System.Drawing;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Points from one point to another, step apart, both ends included (one point when the
	/// ends are equal). A step of 0 or less is taken as 1.
	/// </summary>
	public class PathPoints
	{
		private PointF[] m_path;

		public PathPoints(PointF from, PointF to, float step)
		{
			if (step <= 0)
				step = 1;
			float dx = to.X - from.X, dy = to.Y - from.Y;
			float len = (float)Math.Sqrt(dx * dx + dy * dy);
			int n = (int)(len / step);
			bool end = (n * step < len);
			m_path = new PointF[n + 1 + (end ? 1 : 0)];
			for (int i = 0; i <= n; i++)
				m_path[i] = (len == 0) ? from : new PointF(from.X + dx * i * step / len, from.Y + dy * i * step / len);
			if (end)
				m_path[n + 1] = to;
		}

		public PointF[] Path
		{
			get { return m_path; }
		}
	}
}
