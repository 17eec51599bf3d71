using System;
using System.Drawing;

namespace Bradanor.SA.Tools
{
	public partial class Shiner
	{
		private Random m_random = new Random();

		/// <summary>
		/// Offsets from the dab centre of the glint points: Intension x radius / 2 points
		/// scattered at random in the disc of radius (Size + 10) / 2.
		/// </summary>
		protected Point[] CreateShinesPoints()
		{
			int radius = (this.Size + 10) / 2;
			int count = Math.Max(1, this.Intension * radius / 2);
			Point[] points = new Point[count];
			for (int i = 0; i < count; i++)
			{
				double a = this.m_random.NextDouble() * 2 * Math.PI;
				double r = Math.Sqrt(this.m_random.NextDouble()) * radius;
				points[i] = new Point((int)(Math.Cos(a) * r), (int)(Math.Sin(a) * r));
			}
			return points;
		}
	}
}
