using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// A label of the skinned dialogs. RightAligned moves the text to the right side whatever the
	/// horizontal part of TextAlign is.
	/// </summary>
	public class SkinLabel : Label, ISupportInitialize
	{
		private bool m_bRightAligned;
		private ContentAlignment m_textAlign = ContentAlignment.TopLeft;

		public bool RightAligned
		{
			get { return m_bRightAligned; }
			set
			{
				m_bRightAligned = value;
				base.TextAlign = Aligned(m_textAlign);
			}
		}

		public override ContentAlignment TextAlign
		{
			get { return m_textAlign; }
			set
			{
				m_textAlign = value;
				base.TextAlign = Aligned(value);
			}
		}

		private ContentAlignment Aligned(ContentAlignment a)
		{
			if (!m_bRightAligned)
				return a;
			if ((a & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0)
				return ContentAlignment.TopRight;
			if ((a & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
				return ContentAlignment.BottomRight;
			return ContentAlignment.MiddleRight;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
