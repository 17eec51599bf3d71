using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;

namespace Bradanor.SA.Tools
{
  public partial class LayerBindSlider : Slider, ILocalizable
  {
    /// <summary>
    /// An instance of this class is sent to the event handlers when
    /// a bind level was chosen.
    /// The instance provides a field holding the bind level.
    /// </summary>
    public class BindLevelEventArgs : EventArgs
    {
      public readonly BindLevel BindLevel;

      public BindLevelEventArgs(BindLevel bindLevel)
      {
        this.BindLevel = bindLevel;
      }
    }

    /// <summary>
    /// Represents the method that will handle the BindLevelChanged event of the slider.
    /// </summary>
    public delegate void BindLevelChangedHandler(object sender, BindLevelEventArgs args);

    private Localizer m_localizer = null;

    private BindLevelChangedHandler m_bindLevelChanged;

    #region Life cycle...

    public LayerBindSlider() : base()
    {
      InitializeComponent();
    }
    #endregion

    #region Interface ILocalizable

    public void Localize(Localizer localizer)
    {
      try
      {
        // A null localizer leaves the current texts, images and the stored localizer unchanged.
        if (localizer == null)
          return; // Do nothing...

        m_localizer = localizer;

        // Each button takes a normal, an active and a pressed image, its text and its hint from
        // the node with the same key.
        eyeBtn.NormalSkin = localizer.GetImage(XmlNodes.eyebindbtn);
        eyeBtn.ActiveSkin = localizer.GetImage(XmlNodes.eyebindbtn, XmlAttributes.active);
        eyeBtn.PressedSkin = localizer.GetImage(XmlNodes.eyebindbtn, XmlAttributes.pressed);
        eyeBtn.Text = localizer.GetString(XmlNodes.eyebindbtn);
        toolTip.SetToolTip(eyeBtn, localizer.GetHint(XmlNodes.eyebindbtn));

        lipsBtn.NormalSkin = localizer.GetImage(XmlNodes.lipsbindbtn);
        lipsBtn.ActiveSkin = localizer.GetImage(XmlNodes.lipsbindbtn, XmlAttributes.active);
        lipsBtn.PressedSkin = localizer.GetImage(XmlNodes.lipsbindbtn, XmlAttributes.pressed);
        lipsBtn.Text = localizer.GetString(XmlNodes.lipsbindbtn);
        toolTip.SetToolTip(lipsBtn, localizer.GetHint(XmlNodes.lipsbindbtn));
		
        informBtn.NormalSkin = localizer.GetImage(XmlNodes.infobtn);
        informBtn.ActiveSkin = localizer.GetImage(XmlNodes.infobtn, XmlAttributes.active);
        informBtn.PressedSkin = localizer.GetImage(XmlNodes.infobtn, XmlAttributes.pressed);
        informBtn.Text = localizer.GetString(XmlNodes.infobtn);
        toolTip.SetToolTip(informBtn, localizer.GetHint(XmlNodes.infobtn));

        saveBtn.NormalSkin = localizer.GetImage(XmlNodes.savebtn);
        saveBtn.ActiveSkin = localizer.GetImage(XmlNodes.savebtn, XmlAttributes.active);
        saveBtn.PressedSkin = localizer.GetImage(XmlNodes.savebtn, XmlAttributes.pressed);
        saveBtn.Text = localizer.GetString(XmlNodes.savebtn);
        toolTip.SetToolTip(saveBtn, localizer.GetHint(XmlNodes.savebtn));

        BackgroundImage = localizer.GetImage(XmlNodes.layerbindslider, XmlAttributes.background);
      }
      catch (Exception ex)
      { throw ex; }
    }
    #endregion

    #region Interface...

    /// <summary>
    /// A bind level was chosen.
    /// </summary>
    public event BindLevelChangedHandler BindLevelChanged
    {
      // Synchronized accessors lock the instance, so concurrent add and remove calls on the
      // delegate field cannot lose a subscriber.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        m_bindLevelChanged += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        m_bindLevelChanged -= value;
      }
    }

    /// <summary>
    /// Actually raises the BindLevelChanged event.
    /// Derived classes must call this method instead of directly triggering the event.
    /// </summary>
    public virtual void OnBindLevelChanged(BindLevelEventArgs args)
    {
      // Nothing is raised when there are no subscribers.
      if (m_bindLevelChanged != null)
        m_bindLevelChanged(this, args);
    }
    #endregion

    #region Properties...

    protected WorkArea WorkArea
    { get { return WorkArea.Instance; } }
    #endregion

    #region ... for SkinButton

    private void eyeBtn_Click(object sender, EventArgs e)
    {
      OnBindLevelChanged(new BindLevelEventArgs(BindLevel.Eyes));
    }

    private void lipsBtn_Click(object sender, EventArgs e)
    {
      OnBindLevelChanged(new BindLevelEventArgs(BindLevel.Lips));
    }

    private void informBtn_Click(object sender, EventArgs e)
    {
      Form frmParent = this.FindForm();
      if (frmParent != null)
      {
        // Do not open a second modeless PartInfoDlg...
        foreach (Form form in frmParent.OwnedForms)
        {
          if (form is PartInfoDlg)
            return; // Do nothing...
        }

        WorkArea openWorkArea = WorkArea;
        if (openWorkArea != null && openWorkArea.HasActiveLayer)
        {
          PartInfoDlg frmDialog = new PartInfoDlg();
          // The handler is removed again in partInfoDlg_Closed, so each dialog holds it only while
          // it is open.
          frmDialog.Closed += new EventHandler(partInfoDlg_Closed);

          frmDialog.PartInfo = openWorkArea.ActiveLayer.PartInfo;
          frmDialog.Owner = frmParent;
          // The dialog's left edge is 2 pixels inside the work area's parent, and its bottom edge
          // lines up with the owner form's bottom.
          frmDialog.Location = new Point(openWorkArea.Parent.Left + 2, frmParent.Bottom - frmDialog.Height);
          frmDialog.Localize(m_localizer);
          frmDialog.Show();
        }
      }
    }

    /// <summary>
    /// The previously modelessly shown info dialog box closed.
    /// This allows to clean up and activate the parent form...
    /// </summary>
    private void partInfoDlg_Closed(object sender, EventArgs e)
    {
      PartInfoDlg infoDlg = sender as PartInfoDlg;
      // Each dialog has its own handler from informBtn_Click, and it is unhooked here. Afterwards
      // the owner form is brought back to the front, since a closing modeless window does not do
      // that by itself.
      infoDlg.Closed -= new EventHandler(partInfoDlg_Closed);

      Form frmParent = this.FindForm();
      if (frmParent != null)
      {
        frmParent.BringToFront();
        frmParent.Activate();
      }
    }

    private void saveBtn_Click(object sender, EventArgs e)
    {
      WorkArea openWorkArea = WorkArea;
      if (openWorkArea != null && openWorkArea.HasActiveLayer)
      {
        // m_localizer is set only by Localize with a non-null localizer, so Localize must run
        // before this button is used.
        saveDlg.Title = m_localizer.GetString(XmlNodes.savepartdlgAttribs);

        // An empty catalog path returns before the dialog is shown, so nothing is saved when the
        // part has no catalog. Otherwise the folder is created first, so the dialog can open
        // inside it.
        string strPath = HMFilePart.CatalogFromPart(openWorkArea.ActiveLayer.PartInfo);
        if (strPath == String.Empty)
          return; // Current directory... !!

        if (!System.IO.Directory.Exists(strPath))
          System.IO.Directory.CreateDirectory(strPath);

        saveDlg.InitialDirectory = strPath;
        saveDlg.Filter = m_localizer.GetString(XmlNodes.hmp_filter);
	
		// With a layer file name, the dialog gets the full catalog path plus that name with a
		// ".hmp" extension, for example "layer.png" becomes "<catalog>\layer.hmp". Without one, it
		// gets the localized "untitled" text plus ".hmp".
		string strName = openWorkArea.ActiveLayer.LayerInfo.m_strFileName;
		if( strName != String.Empty)
		{
			strPath += "\\" + Path.GetFileNameWithoutExtension( strName) + ".hmp";
			saveDlg.FileName = strPath;
		}
		
		else
			saveDlg.FileName = m_localizer.GetString( XmlNodes.untitled) + ".hmp";
		

        if (saveDlg.ShowDialog() == DialogResult.OK)
          openWorkArea.ActiveLayer.SaveAsPart(saveDlg.FileName);
      }
    }

    private void saveDlg_SelectionChanged(object sender, EventArgs e)
    {
      Bradanor.SA.MarshalDialogs.ExFileDialog fd = sender as Bradanor.SA.MarshalDialogs.ExFileDialog;
      Bradanor.SA.Gui.PreviewPane preview = fd.RightControl as Bradanor.SA.Gui.PreviewPane;
      // The preview is set only for a non-blank file name in a dialog whose right pane is a
      // PreviewPane. A file that cannot be loaded or scaled clears the preview instead of raising
      // an error.
      if (fd.FileName.Trim() != "" && preview != null)
      {
        try
        {
          Image img = DrawHelper.GetResampleThumb(HMImageLoader.ImageFromFile(fd.FileName), preview.Size);
          preview.pictureBox.Image = img;
        }
        catch (Exception ex)
        {
          System.Console.WriteLine(ex.Message);

          preview.pictureBox.Image = null;
        }
      }
    }

    /// <summary>
    /// Close and release the resources of visible child windows if the control that contains
    /// the button group is hidden...
    /// </summary>
    private void LayerBindSlider_VisibleChanged(object sender, EventArgs e)
    {
      // Hiding the panel closes the open info dialog. Only the first PartInfoDlg found is closed,
      // and it is detached from the owner before closing.
      if (!Visible)
      {
        Form frmParent = this.FindForm();
        if (frmParent != null)
        {
          foreach (Form form in frmParent.OwnedForms)
          {
            if (form is PartInfoDlg)
            {
              frmParent.RemoveOwnedForm(form);
              form.Close();
              return;
            }
          }
        }
      }
    }
    #endregion

    #region Overridables

    /// <summary>
    /// The handler is added on every OnLoad call, and this class never removes it.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      // Register at the work area when the control is loaded first...
      WorkArea workArea = WorkArea.Instance;
      if (workArea != null)
        workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);

      base.OnLoad(e);
    }
    #endregion

    /// <summary>
    /// The work area changed the active layer.
    /// If a layer info dialog is already showing, update the actual part info of the
    /// new active layer into the info dialog box...
    /// </summary>
    private void workArea_ActiveLayerChanged(object sender, EventArgs args)
    {
      // Request other modelesss PartInfoDlg's to close and reopen it for another layer...
      Form frmParent = this.FindForm();
      if (frmParent == null)
        return;

      PartInfoDlg modelessPartInfoDlg = null;
      // The loop keeps the last PartInfoDlg it meets. informBtn_Click opens at most one, so
      // normally there is only one to find.
      foreach (Form form in frmParent.OwnedForms)
      {
        if (form is PartInfoDlg)
          modelessPartInfoDlg = form as PartInfoDlg;
      }

      // No alive modeless PartInfoDlg found...
      if (modelessPartInfoDlg == null)
        return;

      // Do not update PartInfoDlg whichs fulfil the role of a filter...
      if (!modelessPartInfoDlg.AsFilterDialog)
      {
        // Closing and then clicking the info button reopens the dialog for the new active layer,
        // because the owned-forms check in informBtn_Click no longer finds it. A dialog used as a
        // filter is left open with its old content.
        modelessPartInfoDlg.Close();
        informBtn.InvokeClick();
      }

    }
  }
}
