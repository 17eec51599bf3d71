namespace Bradanor.SA.Tools
{
	partial class PenSlider
	{
		/// <summary> 
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PenSlider()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически создаваемый конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PenSlider));
			this.circleScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.intensivityScrollBar = new Bradanor.SA.Gui.SkinScrollBar();
			this.intensityLabel = new Bradanor.SA.Gui.SkinLabel();
			this.sizeLabel = new Bradanor.SA.Gui.SkinLabel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.colorMat = new Bradanor.SA.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.SuspendLayout();
			// 
			// circleScroll
			// 
			this.circleScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.circleScroll.EndBackColor = System.Drawing.Color.White;
			this.circleScroll.Location = new System.Drawing.Point(4, 160);
			this.circleScroll.Maximum = 66;
			this.circleScroll.Name = "circleScroll";
			this.circleScroll.Position = 33;
			this.circleScroll.Size = new System.Drawing.Size(196, 17);
			this.circleScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.circleScroll.StartBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(211)))), ((int)(((byte)(148)))));
			this.circleScroll.TabIndex = 20;
			this.circleScroll.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.circleScroll_PositionChanged);
			this.circleScroll.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.circleScroll_PositionChanging);
			// 
			// intensivityScrollBar
			// 
			this.intensivityScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.intensivityScrollBar.EndBackColor = System.Drawing.Color.White;
			this.intensivityScrollBar.Location = new System.Drawing.Point(4, 126);
			this.intensivityScrollBar.Name = "intensivityScrollBar";
			this.intensivityScrollBar.Position = 50;
			this.intensivityScrollBar.Size = new System.Drawing.Size(196, 17);
			this.intensivityScrollBar.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource3"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource4"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource5"))), null, null);
			this.intensivityScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(211)))), ((int)(((byte)(148)))));
			this.intensivityScrollBar.TabIndex = 22;
			this.intensivityScrollBar.PositionChanged += new Bradanor.SA.Gui.SkinScrollBar.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
			this.intensivityScrollBar.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.intensivityScrollBar_PositionChanging);
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
			this.intensityLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.intensityLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
			this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.intensityLabel.Location = new System.Drawing.Point(8, 112);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.Size = new System.Drawing.Size(192, 16);
			this.intensityLabel.TabIndex = 39;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
			this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.sizeLabel.Location = new System.Drawing.Point(8, 144);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(192, 16);
			this.sizeLabel.TabIndex = 40;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.pictureBox.Location = new System.Drawing.Point(153, 21);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(33, 33);
			this.pictureBox.TabIndex = 41;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			// 
			// colorMat
			// 
			this.colorMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.colorMat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.colorMat.ForeColor = System.Drawing.Color.Transparent;
			this.colorMat.Location = new System.Drawing.Point(141, 10);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.ShowShadow = false;
			this.colorMat.Size = new System.Drawing.Size(56, 56);
			this.colorMat.TabIndex = 42;
			this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			// 
			// PenSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.intensivityScrollBar);
			this.Controls.Add(this.circleScroll);
			this.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.Name = "PenSlider";
			this.Size = new System.Drawing.Size(208, 184);
			this.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private Gui.SkinScrollBar circleScroll;
		private Gui.SkinLabel intensityLabel;
		private Gui.SkinLabel sizeLabel;
		private System.Windows.Forms.PictureBox pictureBox;
		private Gui.SkinButton colorMat;
		private Gui.SkinScrollBar intensivityScrollBar;
	}
}
