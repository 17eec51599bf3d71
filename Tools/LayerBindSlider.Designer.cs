namespace Bradanor.SA.Tools
{
  partial class LayerBindSlider
  {
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayerBindSlider));
      this.eyeBtn = new Bradanor.SA.Gui.SkinButton();
      this.lipsBtn = new Bradanor.SA.Gui.SkinButton();
      this.informBtn = new Bradanor.SA.Gui.SkinButton();
      this.saveBtn = new Bradanor.SA.Gui.SkinButton();
      this.saveDlg = new Bradanor.SA.MarshalDialogs.ExSaveFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.eyeBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lipsBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.informBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.saveBtn)).BeginInit();
      this.SuspendLayout();
      // 
      // eyeBtn
      // 
      this.eyeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.eyeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.eyeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.eyeBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(114)))), ((int)(((byte)(0)))));
      this.eyeBtn.Location = new System.Drawing.Point(8, 112);
      this.eyeBtn.LockResize = false;
      this.eyeBtn.Name = "eyeBtn";
      this.eyeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeBtn.NormalSkin")));
      this.eyeBtn.ShowShadow = false;
      this.eyeBtn.Size = new System.Drawing.Size(192, 24);
      this.eyeBtn.TabIndex = 0;
      this.eyeBtn.Text = "Bind with eyes";
      this.toolTip.SetToolTip(this.eyeBtn, "Bind with eyes");
      this.eyeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.eyeBtn.Click += new System.EventHandler(this.eyeBtn_Click);
      // 
      // lipsBtn
      // 
      this.lipsBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.lipsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.lipsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lipsBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(114)))), ((int)(((byte)(0)))));
      this.lipsBtn.Location = new System.Drawing.Point(8, 144);
      this.lipsBtn.LockResize = false;
      this.lipsBtn.Name = "lipsBtn";
      this.lipsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("lipsBtn.NormalSkin")));
      this.lipsBtn.ShowShadow = false;
      this.lipsBtn.Size = new System.Drawing.Size(192, 24);
      this.lipsBtn.TabIndex = 1;
      this.lipsBtn.Text = "Bind with lips";
      this.toolTip.SetToolTip(this.lipsBtn, "Bind with lips");
      this.lipsBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.lipsBtn.Click += new System.EventHandler(this.lipsBtn_Click);
      // 
      // informBtn
      // 
      this.informBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.informBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.informBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.informBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(114)))), ((int)(((byte)(0)))));
      this.informBtn.Location = new System.Drawing.Point(113, 16);
      this.informBtn.LockResize = false;
      this.informBtn.Name = "informBtn";
      this.informBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("informBtn.NormalSkin")));
      this.informBtn.ShowShadow = false;
      this.informBtn.Size = new System.Drawing.Size(89, 26);
      this.informBtn.TabIndex = 2;
      this.informBtn.Text = "Part info";
      this.toolTip.SetToolTip(this.informBtn, "Part information");
      this.informBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.informBtn.Click += new System.EventHandler(this.informBtn_Click);
      // 
      // saveBtn
      // 
      this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.saveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.saveBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.saveBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(114)))), ((int)(((byte)(0)))));
      this.saveBtn.Location = new System.Drawing.Point(113, 56);
      this.saveBtn.LockResize = false;
      this.saveBtn.Name = "saveBtn";
      this.saveBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveBtn.NormalSkin")));
      this.saveBtn.ShowShadow = false;
      this.saveBtn.Size = new System.Drawing.Size(89, 26);
      this.saveBtn.TabIndex = 3;
      this.saveBtn.Text = "Save";
      this.toolTip.SetToolTip(this.saveBtn, "Save part");
      this.saveBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
      // 
      // saveDlg
      // 
      this.saveDlg.ControlsCaptions = new Bradanor.SA.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
      this.saveDlg.Layout = new Bradanor.SA.MarshalDialogs.DialogLayout("", "Bradanor.SA.Gui.PreviewPane", "", "");
      this.saveDlg.SelectionChanged += new System.EventHandler(this.saveDlg_SelectionChanged);
      // 
      // LayerBindSlider
      // 
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
      this.Controls.Add(this.saveBtn);
      this.Controls.Add(this.informBtn);
      this.Controls.Add(this.lipsBtn);
      this.Controls.Add(this.eyeBtn);
      this.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
      this.Name = "LayerBindSlider";
      this.Size = new System.Drawing.Size(208, 176);
      this.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
      this.VisibleChanged += new System.EventHandler(this.LayerBindSlider_VisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.eyeBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lipsBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.informBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.saveBtn)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private Bradanor.SA.Gui.SkinButton eyeBtn;
    private Bradanor.SA.Gui.SkinButton lipsBtn;
    private Bradanor.SA.Gui.SkinButton informBtn;
    private Bradanor.SA.Gui.SkinButton saveBtn;
    private Bradanor.SA.MarshalDialogs.ExSaveFileDialog saveDlg;



  }
}
