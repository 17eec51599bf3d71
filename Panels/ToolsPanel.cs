/*
 * Side panel that turns button clicks into tool switches on a ToolsManager and keeps sliders,
 * thumbnails and undo/redo buttons in step with the chosen tool and the WorkArea. The four
 * PanelBars in toolsPanelPane hold the buttons. One shared sliderPanel is moved into whichever bar
 * expands and shows one slider at a time. Clicks set toolsManager.CurrentTool, and the toggle
 * handlers use Tool.DyerStoper to stop a tool. ToolChanged copies the current slider values into
 * the new tool object and picks the slider to show. Slider TuningChanged handlers push later edits
 * into the same object. State shared across handlers lives in sliderPanel.Tag (the painting tool
 * to return to after a colour pick), in each bar's Tag (its last pushed button) and in
 * sliderPanel.Location, where x 500 hides the panel.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.Effects;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.Tools;

#endregion

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Side panel with binding, colours, painting and effects tools.
	/// </summary>
	public class ToolsPanel : UserControl, ILocalizable
	{
		#region Fields
		/// <summary>
		/// The edited image. It supplies layers, undo history and the Localizer that the tool cases
		/// use for symbol images, and it must be non-null before Load runs, since Load subscribes
		/// to its events.
		/// </summary>
		private WorkArea workArea;
		/// <summary>
		/// Items hold the binding, colours, painting and effects bars in that order.
		/// ToolsPanel_VisibleChanged relies on this order when it reads ActivePanel as 0 to 3.
		/// </summary>
		private PanelPane toolsPanelPane;
		private PanelBar bindingPanelBar;
		private PanelBar coloursPanelBar;
		private PanelBar paintingPanelBar;
		private PanelBar effectsPanelBar;
		/// <summary>
		/// Created inside components, so Dispose releases it. Its designer SelectedColor is White;
		/// the dropper overwrites it and the Dyer case reads it.
		/// </summary>
		private ToolsManager toolsManager;
		private SkinLabel label2;
		private SkinLabel label1;
		private PenSlider penSlider;
		/// <summary>
		/// Every slider sits in this one 208×208 panel. Unlike the bars' Tags, which hold a
		/// SkinButton, its Tag holds a boxed Tool value or null, set by eyeDropBtn_Click.
		/// </summary>
		private Panel sliderPanel;
		private GradientPanel undoRedoPanel;
		private SkinButton redoBtn;
		private SkinButton undoBtn;
		private SimplePenSlider simplePenSlider;
		private BrushSlider brushSlider;
		private ToolTip toolTip;
		private CombSlider combSlider;
		private ScissorSlider scissorSlider;
		private DyerSlider dyerSlider;
		private ZebraSlider zebraSlider;
		private BlurSlider blurSlider;
		private SharpenSlider sharpenSlider;
		private JitterSlider jitterSlider;
		private ShineSlider shineSlider;
		private SkinButton bindToLipsBtn;
		private SkinButton bindToEyeBtn;
		private SkinButton bintToPointBtn;
		private SkinButton brushBtn;
		private SkinButton eraserBtn;
		private SkinButton blurBtn;
		private SkinButton sharpBtn;
		private SkinButton sparkelBtn;
		private SkinButton jitterBtn;
		private SkinButton grayScaleBtn;
		private SkinButton zebraBtn;
		private LayerBindSlider layerBindSlider;
		/// <summary>
		/// A plain Slider with no settings, used only to show a symbol image for the work-area
		/// binder and for centring.
		/// </summary>
		private Slider emptySlider;
		private ColorizerSlider colorizerSlider;
		private SkinButton eyeDropBtn;
		/// <summary>
		/// Filled only from a BrandColorer's Thumbnails. Each item's tip carries the palette
		/// colour, and ThumbClick reports the item's index.
		/// </summary>
		private ThumbView thumbView;
		private SkinButton advancedBtn;
		private SkinButton resetBtn;
		private SkinButton bindToEarsBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region Public Methods and Constructors
		/// <summary>
		/// ToolPanel's objects constructor
		/// </summary>
		/// <param name="workarea"></param>
		public ToolsPanel(WorkArea workarea)
		{
			//create components
			InitializeComponent();
			// Stored right after InitializeComponent, which does not use workArea. Event
			// subscriptions wait until Load.
			workArea = workarea;
			// disable background clearing [to prevent control flashing on redraw]
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			// Applies the three style flags set just above; without this call they take effect
			// only when styles are next refreshed.
			this.UpdateStyles();
			//place sliderPanel inside bindingPanelBar
			sliderPanel.Parent = bindingPanelBar;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns toolsManager and toolTip, since both are built with it in
			// InitializeComponent. The child controls are disposed by base.Dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method localizes control's interface
		/// </summary>
		/// <param name="localizer">Instance of localize class, that represent language pack xml-file</param>
		public void Localize(Localizer localizer)
		{
			// Any exception raised while reading the language pack leaves this method, so the
			// controls after the failing lookup keep their earlier texts and skins.
			try
			{
				// A null localizer leaves the current texts and skins untouched.
				if (localizer == null)
					return;
				// Writes the panel's description back onto the localizer object itself, not onto a
				// control.
				localizer.Description = localizer.GetString(XmlNodes.ToolsPanelDescription);
				//localize controls
				bindingPanelBar.HeaderText = localizer.GetString(XmlNodes.BindingTool);
				coloursPanelBar.HeaderText = localizer.GetString(XmlNodes.ColoursTool);
				paintingPanelBar.HeaderText = localizer.GetString(XmlNodes.PaintingTool);
				thumbView.ThumbBackImage = localizer.GetImage(XmlNodes.ColourThumbBack, XmlAttributes.NormalSkin);
				effectsPanelBar.HeaderText = localizer.GetString(XmlNodes.Effects);
				// Replaces the designer's skin group, which sets only two of the six header
				// images, with all six from the language pack: expanded and collapsed, each in
				// normal, active and pressed states.
				PanelPane.PanelPaneSkinGroups group = new PanelPane.PanelPaneSkinGroups();
				group.ExpandedNormalHeader = localizer.GetImage(XmlNodes.PanelPaneExpanded, XmlAttributes.NormalSkin);
				group.ExpandedActiveHeader = localizer.GetImage(XmlNodes.PanelPaneExpanded, XmlAttributes.ActiveSkin);
				group.ExpandedPressedHeader = localizer.GetImage(XmlNodes.PanelPaneExpanded, XmlAttributes.PressedSkin);
				group.CollapsedNormalHeader = localizer.GetImage(XmlNodes.PanelPaneCollapsed, XmlAttributes.NormalSkin);
				group.CollapsedActiveHeader = localizer.GetImage(XmlNodes.PanelPaneCollapsed, XmlAttributes.ActiveSkin);
				group.CollapsedPressedHeader = localizer.GetImage(XmlNodes.PanelPaneCollapsed, XmlAttributes.PressedSkin);
				toolsPanelPane.SkinGroup = group;
				toolsPanelPane.Font = localizer.GetFont(XmlNodes.ToolsPanelPane);
				toolsPanelPane.ForeColor = localizer.GetColor(XmlNodes.ToolsPanelPane, XmlAttributes.ForeColor);
				// Read once and then shared: both header colours go to every bar, and the texture
				// also goes to undoRedoPanel below.
				Color startColor = localizer.GetColor(XmlNodes.ToolsPanelPane, XmlAttributes.StartColor);
				Color endColor = localizer.GetColor(XmlNodes.ToolsPanelPane, XmlAttributes.EndColor);
				Image texture = localizer.GetImage(XmlNodes.ToolsPanelPane, XmlAttributes.TextureImage);
				// Every control in toolsPanelPane must be a PanelBar, or this cast throws.
				foreach (PanelBar panelBar in toolsPanelPane.Controls)
				{
					panelBar.HeaderStartColor = startColor;
					panelBar.HeaderEndColor = endColor;
					panelBar.BackgroundImage = texture;
				}
				undoRedoPanel.TextureImage = texture;
				// thumbView localizes its own parts before its Text is set from the ColourThumbs
				// string.
				thumbView.Localize(localizer);
				thumbView.Text = localizer.GetString(XmlNodes.ColourThumbs);

				// Only sliders that implement ILocalizable are localized; the others keep their
				// texts.
				for (int i = 0; i < sliderPanel.Controls.Count; i++)
				{
					if (sliderPanel.Controls[i] is ILocalizable)
						((ILocalizable)sliderPanel.Controls[i]).Localize(localizer);
				}
				// Undo and redo also get a DisabledSkin because their Enabled state follows
				// workArea.CanUndo and CanRedo in several handlers.
				undoBtn.Text = localizer.GetString(XmlNodes.Undo);
				undoBtn.NormalSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.NormalSkin);
				undoBtn.ActiveSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.ActiveSkin);
				undoBtn.PressedSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.PressedSkin);
				undoBtn.DisabledSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.DisabledSkin);
				redoBtn.Text = localizer.GetString(XmlNodes.Redo);
				redoBtn.NormalSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.NormalSkin);
				redoBtn.ActiveSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.ActiveSkin);
				redoBtn.PressedSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.PressedSkin);
				redoBtn.DisabledSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.DisabledSkin);
				// The binding, painting and effects buttons get a SelectedSkin as well, and they
				// are the buttons whose Pushed flag the tool handlers set and clear.
				bintToPointBtn.NormalSkin = localizer.GetImage(XmlNodes.BindToPoint, XmlAttributes.NormalSkin);
				bintToPointBtn.ActiveSkin = localizer.GetImage(XmlNodes.BindToPoint, XmlAttributes.ActiveSkin);
				bintToPointBtn.PressedSkin = localizer.GetImage(XmlNodes.BindToPoint, XmlAttributes.PressedSkin);
				bintToPointBtn.SelectedSkin = localizer.GetImage(XmlNodes.BindToPoint, XmlAttributes.SelectedSkin);
				bindToEyeBtn.NormalSkin = localizer.GetImage(XmlNodes.BindToEye, XmlAttributes.NormalSkin);
				bindToEyeBtn.ActiveSkin = localizer.GetImage(XmlNodes.BindToEye, XmlAttributes.ActiveSkin);
				bindToEyeBtn.PressedSkin = localizer.GetImage(XmlNodes.BindToEye, XmlAttributes.PressedSkin);
				bindToEyeBtn.SelectedSkin = localizer.GetImage(XmlNodes.BindToEye, XmlAttributes.SelectedSkin);
				bindToLipsBtn.NormalSkin = localizer.GetImage(XmlNodes.BindToLips, XmlAttributes.NormalSkin);
				bindToLipsBtn.ActiveSkin = localizer.GetImage(XmlNodes.BindToLips, XmlAttributes.ActiveSkin);
				bindToLipsBtn.PressedSkin = localizer.GetImage(XmlNodes.BindToLips, XmlAttributes.PressedSkin);
				bindToLipsBtn.SelectedSkin = localizer.GetImage(XmlNodes.BindToLips, XmlAttributes.SelectedSkin);
				bindToEarsBtn.NormalSkin = localizer.GetImage(XmlNodes.BindToEars, XmlAttributes.NormalSkin);
				bindToEarsBtn.ActiveSkin = localizer.GetImage(XmlNodes.BindToEars, XmlAttributes.ActiveSkin);
				bindToEarsBtn.PressedSkin = localizer.GetImage(XmlNodes.BindToEars, XmlAttributes.PressedSkin);
				bindToEarsBtn.SelectedSkin = localizer.GetImage(XmlNodes.BindToEars, XmlAttributes.SelectedSkin);
				// Advanced and reset get a text and three skins, with no selected or disabled
				// skin.
				advancedBtn.Text = localizer.GetString(XmlNodes.ColourAdvanced);
				advancedBtn.NormalSkin = localizer.GetImage(XmlNodes.ColourAdvanced, XmlAttributes.NormalSkin);
				advancedBtn.ActiveSkin = localizer.GetImage(XmlNodes.ColourAdvanced, XmlAttributes.ActiveSkin);
				advancedBtn.PressedSkin = localizer.GetImage(XmlNodes.ColourAdvanced, XmlAttributes.PressedSkin);
				resetBtn.Text = localizer.GetString(XmlNodes.ColourReset);
				resetBtn.NormalSkin = localizer.GetImage(XmlNodes.ColourReset, XmlAttributes.NormalSkin);
				resetBtn.ActiveSkin = localizer.GetImage(XmlNodes.ColourReset, XmlAttributes.ActiveSkin);
				resetBtn.PressedSkin = localizer.GetImage(XmlNodes.ColourReset, XmlAttributes.PressedSkin);
				brushBtn.NormalSkin = localizer.GetImage(XmlNodes.BrushTool, XmlAttributes.NormalSkin);
				brushBtn.ActiveSkin = localizer.GetImage(XmlNodes.BrushTool, XmlAttributes.ActiveSkin);
				brushBtn.PressedSkin = localizer.GetImage(XmlNodes.BrushTool, XmlAttributes.PressedSkin);
				brushBtn.SelectedSkin = localizer.GetImage(XmlNodes.BrushTool, XmlAttributes.SelectedSkin);
				eraserBtn.NormalSkin = localizer.GetImage(XmlNodes.EraserTool, XmlAttributes.NormalSkin);
				eraserBtn.ActiveSkin = localizer.GetImage(XmlNodes.EraserTool, XmlAttributes.ActiveSkin);
				eraserBtn.PressedSkin = localizer.GetImage(XmlNodes.EraserTool, XmlAttributes.PressedSkin);
				eraserBtn.SelectedSkin = localizer.GetImage(XmlNodes.EraserTool, XmlAttributes.SelectedSkin);
				// The eye-drop button is the only tool button with a DisabledSkin, because
				// toolsManager_ToolChanged enables it only for the dropper, brush, colorizer and
				// dyer.
				eyeDropBtn.NormalSkin = localizer.GetImage(XmlNodes.EyeDropTool, XmlAttributes.NormalSkin);
				eyeDropBtn.ActiveSkin = localizer.GetImage(XmlNodes.EyeDropTool, XmlAttributes.ActiveSkin);
				eyeDropBtn.PressedSkin = localizer.GetImage(XmlNodes.EyeDropTool, XmlAttributes.PressedSkin);
				eyeDropBtn.DisabledSkin = localizer.GetImage(XmlNodes.EyeDropTool, XmlAttributes.DisabledSkin);
				eyeDropBtn.SelectedSkin = localizer.GetImage(XmlNodes.EyeDropTool, XmlAttributes.SelectedSkin);
				zebraBtn.NormalSkin = localizer.GetImage(XmlNodes.ZebraEffect, XmlAttributes.NormalSkin);
				zebraBtn.ActiveSkin = localizer.GetImage(XmlNodes.ZebraEffect, XmlAttributes.ActiveSkin);
				zebraBtn.PressedSkin = localizer.GetImage(XmlNodes.ZebraEffect, XmlAttributes.PressedSkin);
				zebraBtn.SelectedSkin = localizer.GetImage(XmlNodes.ZebraEffect, XmlAttributes.SelectedSkin);
				blurBtn.NormalSkin = localizer.GetImage(XmlNodes.BlurEffect, XmlAttributes.NormalSkin);
				blurBtn.ActiveSkin = localizer.GetImage(XmlNodes.BlurEffect, XmlAttributes.ActiveSkin);
				blurBtn.PressedSkin = localizer.GetImage(XmlNodes.BlurEffect, XmlAttributes.PressedSkin);
				blurBtn.SelectedSkin = localizer.GetImage(XmlNodes.BlurEffect, XmlAttributes.SelectedSkin);
				sharpBtn.NormalSkin = localizer.GetImage(XmlNodes.SharpenEffect, XmlAttributes.NormalSkin);
				sharpBtn.ActiveSkin = localizer.GetImage(XmlNodes.SharpenEffect, XmlAttributes.ActiveSkin);
				sharpBtn.PressedSkin = localizer.GetImage(XmlNodes.SharpenEffect, XmlAttributes.PressedSkin);
				sharpBtn.SelectedSkin = localizer.GetImage(XmlNodes.SharpenEffect, XmlAttributes.SelectedSkin);
				jitterBtn.NormalSkin = localizer.GetImage(XmlNodes.JitterEffect, XmlAttributes.NormalSkin);
				jitterBtn.ActiveSkin = localizer.GetImage(XmlNodes.JitterEffect, XmlAttributes.ActiveSkin);
				jitterBtn.PressedSkin = localizer.GetImage(XmlNodes.JitterEffect, XmlAttributes.PressedSkin);
				jitterBtn.SelectedSkin = localizer.GetImage(XmlNodes.JitterEffect, XmlAttributes.SelectedSkin);
				sparkelBtn.NormalSkin = localizer.GetImage(XmlNodes.SparkleEffect, XmlAttributes.NormalSkin);
				sparkelBtn.ActiveSkin = localizer.GetImage(XmlNodes.SparkleEffect, XmlAttributes.ActiveSkin);
				sparkelBtn.PressedSkin = localizer.GetImage(XmlNodes.SparkleEffect, XmlAttributes.PressedSkin);
				sparkelBtn.SelectedSkin = localizer.GetImage(XmlNodes.SparkleEffect, XmlAttributes.SelectedSkin);
				grayScaleBtn.NormalSkin = localizer.GetImage(XmlNodes.GrayScaleEffect, XmlAttributes.NormalSkin);
				grayScaleBtn.ActiveSkin = localizer.GetImage(XmlNodes.GrayScaleEffect, XmlAttributes.ActiveSkin);
				grayScaleBtn.PressedSkin = localizer.GetImage(XmlNodes.GrayScaleEffect, XmlAttributes.PressedSkin);
				grayScaleBtn.SelectedSkin = localizer.GetImage(XmlNodes.GrayScaleEffect, XmlAttributes.SelectedSkin);
				// The tooltip component is inactive, so these texts never pop up.
				// undoBtn_MouseEnter reads them back and passes them to the host form's hint area.
				toolTip.SetToolTip(undoBtn, localizer.GetHint(XmlNodes.Undo));
				toolTip.SetToolTip(redoBtn, localizer.GetHint(XmlNodes.Redo));
				toolTip.SetToolTip(bintToPointBtn, localizer.GetHint(XmlNodes.BindToPoint));
				toolTip.SetToolTip(bindToEyeBtn, localizer.GetHint(XmlNodes.BindToEye));
				toolTip.SetToolTip(bindToLipsBtn, localizer.GetHint(XmlNodes.BindToLips));
				toolTip.SetToolTip(advancedBtn, localizer.GetHint(XmlNodes.ColourAdvanced));
				toolTip.SetToolTip(resetBtn, localizer.GetHint(XmlNodes.ColourReset));
				toolTip.SetToolTip(brushBtn, localizer.GetHint(XmlNodes.BrushTool));
				toolTip.SetToolTip(eraserBtn, localizer.GetHint(XmlNodes.EraserTool));
				toolTip.SetToolTip(eyeDropBtn, localizer.GetHint(XmlNodes.EyeDropTool));
				toolTip.SetToolTip(zebraBtn, localizer.GetHint(XmlNodes.ZebraEffect));
				toolTip.SetToolTip(blurBtn, localizer.GetHint(XmlNodes.BlurEffect));
				toolTip.SetToolTip(sharpBtn, localizer.GetHint(XmlNodes.SharpenEffect));
				toolTip.SetToolTip(jitterBtn, localizer.GetHint(XmlNodes.JitterEffect));
				toolTip.SetToolTip(grayScaleBtn, localizer.GetHint(XmlNodes.GrayScaleEffect));
				toolTip.SetToolTip(sparkelBtn, localizer.GetHint(XmlNodes.SparkleEffect));
				// Bars get hints too. undoBtn_MouseEnter shows a bar's hint only while the cursor
				// is over its header.
				toolTip.SetToolTip(bindingPanelBar, localizer.GetHint(XmlNodes.BindingTool));
				toolTip.SetToolTip(coloursPanelBar, localizer.GetHint(XmlNodes.ColoursTool));
				toolTip.SetToolTip(paintingPanelBar, localizer.GetHint(XmlNodes.PaintingTool));
				toolTip.SetToolTip(effectsPanelBar, localizer.GetHint(XmlNodes.Effects));
			}
			catch (Exception exc)
			{
				// The caught exception is thrown on to the caller.
				throw exc;
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Handles ToolsPanel's event Load
		/// </summary>
		private void ToolsPanel_Load(object sender, EventArgs e)
		{
			// x 500 lies past the panel's 232-pixel width, so this parks the slider panel out of
			// view. toolsManager_ToolChanged shows the panel for every tool, so its location, not
			// Visible, is what keeps it hidden.
			sliderPanel.Location = new Point(500, 216);
			// These four subscriptions are what keep the undo/redo buttons and the dyer preview
			// current after Load. The handlers also read toolsManager, which InitializeComponent
			// has already created.
			workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			workArea.AddUndoEvent += new WorkArea.AddUndoHandler(workArea_AddUndoEvent);
			workArea.LayerRemoved += new EventHandler(workArea_LayerRemoved);
			workArea.MouseUp += new MouseEventHandler(workArea_MouseUp);
			// Sets the initial button state. Later changes arrive through the work area events
			// subscribed above.
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}

		/// <summary>
		/// Hiding tools sliders
		/// </summary>
		private void HideAllSliders()
		{
			// Clears pushed buttons only in the bar that currently hosts sliderPanel, not in the
			// other bars.
			this.ResetPushButtons(sliderPanel.Parent);
			// Every slider is docked to fill sliderPanel, so after hiding them all a caller shows
			// one and brings it to front.
			foreach (Control c in this.sliderPanel.Controls)
				c.Hide();
		}

		/// <summary>
		/// When tool changed 
		/// </summary>
		private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args)
		{
			// Shown for every tool. The BrandColorer and DyerStoper cases rely on an x 500
			// location to keep it out of view.
			sliderPanel.Show();
			//Eye-Drop
			eyeDropBtn.Enabled = ((args.Tool == Tool.Dropper) ||
				(args.Tool == Tool.Brush) ||
				(args.Tool == Tool.Colorizer) ||
				(args.Tool == Tool.Dyer));
			// Undo/redo is on for every tool except WorkAreaBinder, which turns it off below.
			workArea.UndoRedoEnabled = true;
			// Tools with no case here, such as Scatter, Comb, Scissor, Rotate and Null, get only
			// the eye-drop, undo-enabled and undo/redo button updates. Their sliders, location and
			// pushed buttons stay as they were.
			switch (args.Tool)
			{
				case Tool.Dropper:
					{
						// Sliders are left as they are here. The dropper's property handler reads
						// the Visible flags of colorizerSlider, brushSlider and dyerSlider to know
						// which tool to return to.
						ResetPushButtons(paintingPanelBar);
						eyeDropBtn.Pushed = true;
						break;
					}
				#region Binding tools
				// The binder's symbol image is not set here. toolsManager_ToolPropertyChanged
				// picks it from the bind level and writes it to emptySlider.
				case Tool.WorkAreaBinder:
					HideAllSliders();
					workArea.UndoRedoEnabled = false;
					// Point (8, 200) is the in-view spot inside the host bar. In the binding bar
					// the lowest button starts at y 120 with height 68 and so ends at 188, which
					// puts the slider just below it.
					sliderPanel.Location = new Point(8, 200);
					sliderPanel.Show();
					emptySlider.Show();
					break;
				// Binds with layerBindSlider. Its BindLevelChanged event later writes the chosen
				// level into the LayerBinder through layerBindSlider_BindLevelChanged.
				case Tool.Binder:
					//layerBindSlider
					HideAllSliders();
					//location
					sliderPanel.Location = new Point(8, 200);
					//image
					layerBindSlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.LayerBindSymbol);
					//behavior
					sliderPanel.Show();
					layerBindSlider.Show();
					layerBindSlider.BringToFront();
					bintToPointBtn.Pushed = true;
					break;
			#endregion

				// Unlike the other tool cases, sliderPanel is not shown again here. It was shown
				// at the top of the method, and only the slider and location change.
				case Tool.Dyer:
					// Without a Dyer object, nothing is changed for this tool.
					if (args.ToolObject is Dyer)
					{
						//Hide all sliders
						HideAllSliders();
						Dyer dyer = args.ToolObject as Dyer;
						// Takes the colour last picked with the dropper, which the dropper's
						// property handler stores in toolsManager.SelectedColor.
						dyer.CurrentColor = toolsManager.SelectedColor;
						sliderPanel.Location = new Point(8, 200);
						dyerSlider.Show();
						dyerSlider.BringToFront();
						// The slider gets the Dyer object so that its own controls can act on it.
						// The preview below uses the active layer's painted image.
						dyerSlider.DyerObject = dyer;
						// Add PreviewImage
						if (workArea.HasActiveLayer)
							dyerSlider.PreviewImage = workArea.ActiveLayer.PaintImage;
						else
							dyerSlider.PreviewImage = null;
					}
					break;
				// Copies the slider's current radius, fade and colour into the new tool object, so
				// a fresh Colorizer starts with what the slider shows. The colorizerSlider
				// defaults are 25, 0.5 and Gray.
				case Tool.Colorizer:
					//Hide all sliders
					HideAllSliders();
					sliderPanel.Location = new Point(8, 200);
					// ToolObject must be a Colorizer here. The as-cast gives null otherwise, and
					// the next line throws. The eraser, diffuser, brush and shiner cases below
					// carry the same requirement for their own types.
					Colorizer colorizer = args.ToolObject as Colorizer;
					colorizer.Radius = colorizerSlider.Radius;
					colorizer.Fade = colorizerSlider.Fade;
					colorizer.CurrentColor = colorizerSlider.SelectedColor;
					colorizerSlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.ColorizerSymbol);
					colorizerSlider.Show();
					colorizerSlider.BringToFront();
					colorizerSlider.Tag = null;
					break;
				// Uses penSlider, which also serves the Scatter tool in penSlider_TuningChanged.
				case Tool.Cleaner:
					HideAllSliders();
					sliderPanel.Location = new Point(8, 200);
					Cleaner eraser = args.ToolObject as Cleaner;
					// Intensivity is a percentage mapped to 0–1, and the radius is half the pen
					// width. For example, the defaults 20 and 50 give 0.2 and 25.
					eraser.SolidRadius = penSlider.Intensivity / 100f;
					eraser.Radius = penSlider.PenWidth / 2;
					penSlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.EraserSymbol);
					penSlider.Show();
					penSlider.BringToFront();
					eraserBtn.Pushed = true;
					break;
				// With the simplePenSlider default width 50, the diffuser radius is 25.
				case Tool.Diffuser:
					//Hide all sliders
					HideAllSliders();
					sliderPanel.Location = new Point(8, 200);
					Diffuser diffuser = args.ToolObject as Diffuser;
					diffuser.Radius = simplePenSlider.PenWidth / 2;
					simplePenSlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.DiffuserSymbol);
					simplePenSlider.Show();
					simplePenSlider.BringToFront();
					break;
				// Left without HideAllSliders, so the pushed buttons in the current bar also stay
				// as they are.
				case Tool.BrandColorer:
					// No slider is hidden here. Parking the panel at x 500 keeps whichever slider
					// was showing out of view while the palette is in use.
					sliderPanel.Location = new Point(500, 96);
					break;
				// Sets the same four values that brushSlider_TuningChanged reapplies on each
				// slider change, so both paths must be changed together.
				case Tool.Brush:
					HideAllSliders();
					sliderPanel.Location = new Point(8, 200);
					Bradanor.SA.Tools.Brush brush = args.ToolObject as Bradanor.SA.Tools.Brush;
					brush.Radius = brushSlider.PenWidth / 2;
					// The brush defaults 50 and 50 give SolidRadius 0.5 and Radius 25.
					brush.SolidRadius = brushSlider.Intensivity / 100f;
					brush.CurrentColor = brushSlider.SelectedColor;
					// The byte cast expects the slider to stay within 0–255; the default 128
					// passes through unchanged.
					brush.PenTransparency = (byte)brushSlider.PenTransparency;
					brushSlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.BrushSymbol);
					brushSlider.SymbolImageScaling = 0.8f;
					brushSlider.Show();
					brushSlider.BringToFront();
					brushSlider.Tag = null;
					brushBtn.Pushed = true;
					break;
				// Copies the shineSlider values into the new Shiner. The designer defaults are
				// Lenght 7, Intension 2 and White, and Lenght goes to the Size property.
				case Tool.Shiner:
					HideAllSliders();
					sliderPanel.Location = new Point(8, 200);
					Shiner shiner = args.ToolObject as Shiner;
					shiner.Size = shineSlider.Lenght;
					shiner.Intension = shineSlider.Intension;
					shiner.SelectedColor = shineSlider.SelectedColor;
					shineSlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.ShineSymbol);
					shineSlider.Show();
					shineSlider.BringToFront();
					sparkelBtn.Pushed = true;
					break;
				case Tool.DyerStoper:
					// Records each expanded bar's pushed button before HideAllSliders clears
					// Pushed. Reopening the bar can then click it again through its Tag.
					foreach (PanelBar pb in toolsPanelPane.Items)
					{
						if (pb.Expanded)
						{
							SaveButtonPushing(pb);
						}
					}
					HideAllSliders();
					sliderPanel.Location = new Point(500, 200);
					// Every child of sliderPanel must derive from Slider, or this cast throws. The
					// tool cases above fetch symbol images again from the localizer when a tool is
					// next chosen.
					foreach (Slider slider in sliderPanel.Controls)
					{
						if (slider.SymbolImage != null)
						{
							slider.SymbolImage.Dispose();
							slider.SymbolImage = null;
						}
					}
					break;
			}
			// Re-read after every case, including WorkAreaBinder, which switched UndoRedoEnabled
			// off above.
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}

		/// <summary>
		/// When tool property changed
		/// </summary>
		private void toolsManager_ToolPropertyChanged(object sender, ToolChangedEventArgs args)
		{
			// Handles property changes only for the dropper, the brand colorer and the work-area
			// binder; other tools pass through.
			switch (args.Tool)
			{
				case Tool.Dropper:
					// Colour is stored first, whatever branch follows, so a later Dyer switch
					// picks up the latest pick.
					if (args.ToolObject is Dropper)
					{
						Dropper dropper = (args.ToolObject as Dropper);
						toolsManager.SelectedColor = dropper.Color;
						// Tag holds the painting tool saved by eyeDropBtn_Click. With none saved,
						// the pick ends by stopping all tools.
						if (sliderPanel.Tag != null)
						{
							//for colorizing tool
							if (colorizerSlider.Visible)
							{
								// While the pick is under way, the colour only previews in the
								// slider. Once it ends, the tool switches back.
								if (dropper.DropperStarted)
								{
									// The visibility tests rely on the Dropper case in
									// toolsManager_ToolChanged leaving the painting tool's slider
									// shown.
									colorizerSlider.SelectedColor = dropper.Color;
								}
								else
								{
									toolsManager.CurrentTool = Tool.Colorizer;
								}
							}
							//for brush tool
							else if (brushSlider.Visible)
							{
								if (dropper.DropperStarted)
								{
									brushSlider.SelectedColor = dropper.Color;
								}
								else
								{
									toolsManager.CurrentTool = Tool.Brush;
								}
							}
							//for dyer tool
							if (dyerSlider.Visible)
							{
								if (dropper.DropperStarted)
								{
									dyerSlider.SelectedColor = dropper.Color;
								}
								else
								{
									toolsManager.CurrentTool = Tool.Dyer;
								}
							}
							else
							{
								if (dropper.DropperStarted == false)
								{
									toolsManager.CurrentTool = (Tool)sliderPanel.Tag;
								}
							}
						}
						else
						{
							toolsManager.CurrentTool = Tool.DyerStoper;
						}
					}
					break;
				#region Colours tools
				// Runs when the colorer reports a change, for example after a palette is built,
				// and rebuilds the thumbnail list from its current Thumbnails and Palette.
				case Tool.BrandColorer:
					//colorize
					if (args.ToolObject is BrandColorer)
					{
						BrandColorer colorizer = args.ToolObject as BrandColorer;
						// The scroll position is saved before clearing and restored at the end, so
						// rebuilding the thumbnails does not jump back to the first row.
						int firstVisibleRow = thumbView.FirstVisibleRow;
						thumbView.ClearItems();
						// Thumbnails are 8 pixels smaller than their cell in each direction; for
						// example, a 64×64 cell holds a 56×56 image.
						Size size = new Size(thumbView.ItemSize.Width - 8, thumbView.ItemSize.Height - 8);
						// The hint is a format string that receives the palette colour's R, G and
						// B as {0}, {1} and {2}.
						string hint = workArea.Localizer.GetHint((colorizer.Success) ?
							 XmlNodes.ColourBranding :
							 XmlNodes.ColourBrandingErrorBuildingPalette);
						// Loops over Thumbnails but indexes Palette, so the palette must have at
						// least as many entries as there are thumbnails.
						for (int i = 0; i < colorizer.Thumbnails.Count; i++)
						{
							string tip = string.Format(hint,
								colorizer.Palette[i].R,
								colorizer.Palette[i].G,
								colorizer.Palette[i].B);
							// Thumbnails carry no caption; the colour is shown only through the
							// tip.
							thumbView.AddItem((Image)colorizer.Thumbnails[i], string.Empty, size, tip);
						}
						thumbView.FirstVisibleRow = firstVisibleRow;
					}
					break;
				#endregion
				#region Bind tool and point
				// Assumes ToolObject is a WorkAreaBinder. Each of the three known levels swaps
				// emptySlider's symbol, and any other level leaves it unchanged.
				case Tool.WorkAreaBinder:
					WorkAreaBinder tool = args.ToolObject as WorkAreaBinder;
					switch (tool.CurrentBindLevel)
					{
						case BindLevel.Lips:
							//image
							emptySlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.LipsBindSymbol);
							break;
						case BindLevel.Eye:
							emptySlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.EyeBindSymbol);	//image
							break;
						case BindLevel.Face:
							emptySlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.FaceBindSymbol);	//image
							break;
						default: break;
					}
					break;
			#endregion
			}
		}
		/// <summary>
		/// When ThumbButton pushed
		/// </summary>
		private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			// Without an active layer the click does nothing: no tool switch and no undo step.
			if (workArea.HasActiveLayer)
			{
				// bcTool is read after this switch, so ToolObject is expected to be the
				// BrandColorer by the time it is cast below.
				toolsManager.CurrentTool = Tool.BrandColorer;
				// Undo is recorded before the layer image changes, so the colour click can be
				// undone.
				workArea.AddUndo();
				BrandColorer bcTool = toolsManager.ToolObject as BrandColorer;
				// Builds the palette only when none exists yet, and keeps the scroll row, unlike
				// hairColorBtn_Click, which rebuilds it every time.
				if (bcTool.PaletteExist == false)
				{
					int firstVisibleRow = thumbView.FirstVisibleRow;
					thumbView.ClearItems();
					try
					{
						object[] strArr = workArea.Localizer.GetSequentialAttributes(XmlNodes.BrandPalette, XmlAttributes.BrandColor);
						Color[] palette = new Color[strArr.Length];
						for (int i = 0; i < palette.Length; i++)
						{
							// Each palette entry is "R;G;B"; for example, "200;120;40" gives
							// Color.FromArgb(200, 120, 40). Non-numeric parts, fewer than three
							// parts, or values outside 0–255 throw and land in the catch below.
							// Parts beyond the third are ignored.
							string[] colorParts = System.Text.RegularExpressions.Regex.Split(strArr[i].ToString(), ";");
							palette[i] = Color.FromArgb(
								Convert.ToInt32(colorParts[0]),
								Convert.ToInt32(colorParts[1]),
								Convert.ToInt32(colorParts[2]));
						}
						Size size = new Size(thumbView.ItemSize.Width - 8, thumbView.ItemSize.Height - 8);
						// ThumbSize is set before Palette, using the same 8-pixel-smaller size as
						// the thumbnail items added below.
						bcTool.ThumbSize = size;
						bcTool.Palette = palette;
						string hint = workArea.Localizer.GetHint((bcTool.Success) ?
							XmlNodes.ColourBranding :
							XmlNodes.ColourBrandingErrorBuildingPalette);
						for (int i = 0; i < bcTool.Thumbnails.Count; i++)
						{
							string tip = string.Format(hint,
								bcTool.Palette[i].R,
								bcTool.Palette[i].G,
								bcTool.Palette[i].B);
							thumbView.AddItem((Image)bcTool.Thumbnails[i], string.Empty, size, tip);
						}
					}
					catch (Exception exc)
					{
						// A parse or build error is reported in a message box. The code then goes
						// on to restore the scroll row and check Success.
						MessageShower.ShowError(exc.Message);
					}
					thumbView.FirstVisibleRow = firstVisibleRow;
				}
				// If the palette could not be built, the layer images are not touched.
				if (bcTool.Success == true)
				{
					// When the layer carries non-default options, the painted image is baked into
					// BaseImage and the options are reset, so colouring starts from what is shown.
					// The clone keeps the two properties from sharing one bitmap.
					if (workArea.ActiveLayer.IsDefaultOptions == false)
					{
						workArea.ActiveLayer.BaseImage = workArea.ActiveLayer.PaintImage.Clone() as Image;
						workArea.ActiveLayer.SetDefaultOptions();
					}
					// Colours BaseImage rather than OriginalImage, so a click does not start from
					// the previous click's result.
					Image colorizedImage = bcTool.ColorizeByIndex(workArea.ActiveLayer.BaseImage, args.ThumbIndex);
					// The colourized result goes into OriginalImage, while BaseImage keeps the
					// uncoloured source for the next thumbnail click.
					workArea.ActiveLayer.OriginalImage = colorizedImage;
				}
			}
		}

		/// <summary>
		/// When ToolsPanel become visible or invisible
		/// </summary>
		private void ToolsPanel_VisibleChanged(object sender, EventArgs e)
		{
			//tooling of undo and redo buttons state
			undoBtn.Enabled = workArea.CanUndo;
			// Refreshed on both showing and hiding, because workArea_AddUndoEvent skips its update
			// while the panel is hidden.
			redoBtn.Enabled = workArea.CanRedo;
			// True only inside an AnimationPanel that is not animating. Anywhere else, showing the
			// panel never re-activates a tool; it only records the pushed buttons.
			bool isPaused = this.Parent is AnimationPanel && !((AnimationPanel)this.Parent).IsAnimate;
			//if ToolsPanel become visible
			switch (toolsPanelPane.ActivePanel)
			{
					//BindingPanelBar
				case -1:
				// ActivePanel -1 (no bar expanded, the designer default) is handled like the
				// binding bar.
				case 0:
					if (this.Visible && isPaused)
					{
						bindingPanelBar_StateChanged(this.bindingPanelBar, EventArgs.Empty);
					}
					else
						this.SaveButtonPushing(this.bindingPanelBar);
					break;
					//ColorPanelBar
				case 1:
					// The colours bar keeps no saved button. When shown while paused it is rebuilt
					// through hairColorBtn_Click, and otherwise nothing is done for it.
					if (this.Visible)
					{
						if (isPaused)
						{
							this.hairColorBtn_Click(sender, e);
						}
					}
					break;
					//PaintingPanelBar
				case 2:
					if (this.Visible && isPaused)
					{
						paintingPanelBar_StateChanged(this.paintingPanelBar, EventArgs.Empty);
					}
					else
						this.SaveButtonPushing(this.paintingPanelBar);
					break;
					//EffectsPanelBar
				case 3:
					if (this.Visible && isPaused)
					{
						this.effectsPanelBar_StateChanged(this.effectsPanelBar, EventArgs.Empty);
					}
					else
						this.SaveButtonPushing(this.effectsPanelBar);
					break;
			}
			//if invisible
			if (this.Visible == false)
			{
				//remove all operations from toolsmanager
				toolsManager.CurrentTool = Tool.DyerStoper;
				//hide all
				thumbView.ClearItems();
				// Hiding stops the tool, empties the thumbnails and parks the panel, so nothing
				// from this panel stays active while it is out of view.
				sliderPanel.Location = new Point(500, 216);
				//close all ColourerDlg
				Form form = this.FindForm();
				// Closes every ColourerDlg owned by the host form, as coloursPanelBar_StateChanged
				// does on collapse.
				if (form != null)
				{
					// Owned forms are found here because advancedBtn_Click sets the dialog's Owner
					// to this form.
					foreach (Form currForm in form.OwnedForms)
					{
						if (currForm is ColourerDlg)
						{
							currForm.Close();
						}
					}
				}
			}
		}
		/// <summary>
		/// penSlider's event
		/// </summary>
		private void penSlider_TuningChanged(object sender, EventArgs e)
		{
			// Ignored when the work area has no layers, so no tool object is touched.
			if (!workArea.HasLayers)
				return;
			// penSlider serves two tools: the Cleaner takes Intensivity as SolidRadius, and the
			// Scatter tool takes it as Intension.
			switch (toolsManager.CurrentTool)
			{
				case Tool.Cleaner:
					Cleaner cleaner = toolsManager.ToolObject as Cleaner;
					cleaner.Radius = penSlider.PenWidth / 2;
					cleaner.SolidRadius = penSlider.Intensivity / 100f;
					break;
				// The scatter tool's object is a FreeFormer. Intensivity maps to 0–1 as it does
				// for the eraser.
				case Tool.Scatter:
					FreeFormer scatter = toolsManager.ToolObject as FreeFormer;
					scatter.Radius = penSlider.PenWidth / 2;
					scatter.Intension = penSlider.Intensivity / 100f;
					break;
			}
		}
		/// <summary>
		/// Undo OnClick
		/// </summary>
		private void undoBtn_Click(object sender, EventArgs e)
		{
			// The work area owns the history; the button states follow through its AddUndoEvent
			// and ActiveLayerChanged handlers and the places that re-read CanUndo and CanRedo.
			workArea.Undo();
		}

		/// <summary>
		/// Redo Onclick
		/// </summary>
		private void redoBtn_Click(object sender, EventArgs e)
		{
			workArea.Redo();
		}

		/// <summary>
		/// This method checks if button inside control was pushed and save button link
		/// </summary>
		/// <param name="pb">Panel cointainig buttons to check</param>
		private void SaveButtonPushing(Control pb)
		{
			// Stores the first pushed SkinButton in the bar's Tag. If none is pushed, the Tag
			// keeps its earlier value.
			foreach (Control c in pb.Controls)
				if ((c is SkinButton) && (((SkinButton)c).Pushed == true))
				{
					pb.Tag = c;
					break;
				}
		}

		/// <summary>
		/// bindingPanelBar's state change
		/// </summary>
		private void bindingPanelBar_StateChanged(object sender, EventArgs args)
		{
			// Re-parenting the shared sliderPanel into the expanded bar is what makes the sliders
			// appear inside it.
			if (bindingPanelBar.Expanded)
			{
				/*set sliderPanel's parent to bindpanelbar*/
				sliderPanel.Parent = bindingPanelBar;
				// Tag holds only a SkinButton, set by SaveButtonPushing, and the eye button is the
				// default. The click handlers toggle, so clicking a saved button whose tool is
				// already current stops that tool.
				if (bindingPanelBar.Tag == null)
					this.bindToEyeBtn.InvokeClick();
				else
					((SkinButton)bindingPanelBar.Tag).InvokeClick();
			}
			else
				SaveButtonPushing(bindingPanelBar);
		}

		/// <summary>
		/// ColoursPanelBar state change
		/// </summary>
		private void coloursPanelBar_StateChanged(object sender, EventArgs args)
		{
			// Expanding the colours bar starts the BrandColorer and rebuilds the thumbnails.
			// Collapsing it closes any open ColourerDlg the same way hiding the panel does.
			if (coloursPanelBar.Expanded)
			{
				hairColorBtn_Click(sender, args);
			}
			else
			{
				Form form = this.FindForm();
				if (form != null)
				{
					foreach (Form currForm in form.OwnedForms)
					{
						if (currForm is ColourerDlg)
						{
							currForm.Close();
						}
					}
				}
			}
		}
		/// <summary>
		/// Check if tool is painting
		/// </summary>
		private bool IsPaintingTool(Tool tool)
		{
			// Tools the dropper may return to. This set is wider than the one for which eyeDropBtn
			// is enabled in toolsManager_ToolChanged.
			return (tool == Tool.Cleaner)
				|| (tool == Tool.Brush)
				|| (tool == Tool.Dyer)
				|| (tool == Tool.Colorizer)
				|| (tool == Tool.Diffuser);
		}
		/// <summary>
		/// PaintingPanel's state changed
		/// </summary>
		private void paintingPanelBar_StateChanged(object sender, EventArgs args)
		{
			if (paintingPanelBar.Expanded)
			{
				/*set sliderPanel's parent to paintingpanelbar*/
				sliderPanel.Parent = paintingPanelBar;
				// Same rules as the binding bar, with the brush button as the default.
				if (paintingPanelBar.Tag == null)
					this.brushBtn.InvokeClick();
				else
					((SkinButton)paintingPanelBar.Tag).InvokeClick();
			}
			else
				SaveButtonPushing(paintingPanelBar);
		}

		/// <summary>
		/// HairPanel's state changed
		/// </summary>
		private void hairPanelBar_StateChanged(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// EffectsPanel's state changed
		/// </summary>
		private void effectsPanelBar_StateChanged(object sender, EventArgs args)
		{
			if (effectsPanelBar.Expanded)
			{
				// Moves the shared sliderPanel into the effects bar before a button is clicked, so
				// the effect slider opens there.
				sliderPanel.Parent = effectsPanelBar;
				// Same rules as the binding bar, with the grayscale button as the default.
				if (effectsPanelBar.Tag == null)
					this.grayScaleBtn.InvokeClick();
				else
					((SkinButton)effectsPanelBar.Tag).InvokeClick();
			}
			else
				SaveButtonPushing(effectsPanelBar);
		}

		/// <summary>
		/// colorizerSlider event
		/// </summary>
		private void colorizerSlider_TuningChanged(object sender, EventArgs e)
		{
			// Both guards are needed because the slider can be edited while another tool, or none,
			// is current. Changes then wait until the Colorizer case in toolsManager_ToolChanged
			// copies them.
			if (toolsManager.ToolObject != null)
			{
				if (toolsManager.CurrentTool == Tool.Colorizer)
				{
					Colorizer colorizer = toolsManager.ToolObject as Colorizer;
					colorizer.CurrentColor = colorizerSlider.SelectedColor;
					colorizer.Radius = colorizerSlider.Radius;
					colorizer.Fade = colorizerSlider.Fade;
				}
			}
		}

		/// <summary>
		/// simplePenSlider event
		/// </summary>
		private void simplePenSlider_TuningChanged(object sender, EventArgs e)
		{
			// Only the Diffuser uses this slider, so only its radius is updated, at half the pen
			// width.
			if (toolsManager.ToolObject == null)
				return;
			switch (toolsManager.CurrentTool)
			{
				case Tool.Diffuser:
					Diffuser diffuser = toolsManager.ToolObject as Diffuser;
					diffuser.Radius = simplePenSlider.PenWidth / 2;
					break;
			}
		}
		/// <summary>
		/// brushSlider's event
		/// </summary>
		private void brushSlider_TuningChanged(object sender, EventArgs e)
		{
			// Applies only while the brush is current. Values set on another tool are picked up by
			// the Brush case in toolsManager_ToolChanged.
			switch (toolsManager.CurrentTool)
			{
				case Tool.Brush:
					Bradanor.SA.Tools.Brush brush = toolsManager.ToolObject as Bradanor.SA.Tools.Brush;
					brush.Radius = brushSlider.PenWidth / 2;
					brush.SolidRadius = brushSlider.Intensivity / 100f;
					brush.CurrentColor = brushSlider.SelectedColor;
					brush.PenTransparency = (byte)brushSlider.PenTransparency;
					break;
			}
		}
		/// <summary>
		/// combSlider's event
		/// </summary>
		private void combSlider_TuningChanged(object sender, EventArgs e)
		{
			// Length and Thickness are copied unchanged. The designer defaults are 70 and 2.
			switch (toolsManager.CurrentTool)
			{
				case Tool.Comb:
					Comb comb = toolsManager.ToolObject as Comb;
					comb.Length = combSlider.Length;
					comb.Thickness = combSlider.Thickness;
					break;
			}
		}

		/// <summary>
		/// Show hint
		/// </summary>
		private void ShowHint(string hint)
		{
			// Blank hints are skipped. GetToolTip returns an empty string for a control without a
			// tip.
			Form form = this.FindForm();
			// The host form must implement IActionNotify. Without such a form, the hint is dropped
			// silently.
			if (form != null && form is IActionNotify && hint.Trim().Length != 0)
				((IActionNotify)form).ShowHint(hint);
		}


		/// <summary>
		/// On mouse enter undo button
		/// </summary>
		private void undoBtn_MouseEnter(object sender, EventArgs e)
		{
			// On a PanelBar the hint shows only over the header, so the body of an expanded bar
			// does not repeat the bar's hint.
			if (sender is PanelBar)
			{
				PanelBar panelBar = sender as PanelBar;
				// Cursor.Position is in screen coordinates, so it is converted to the bar's client
				// coordinates before the header test.
				Point p = panelBar.PointToClient(Cursor.Position);
				if (panelBar.HeaderRectangle.Contains(p))
					ShowHint(toolTip.GetToolTip(sender as Control));
			}
			else
			{
				// Buttons show their hint anywhere over the button.
				ShowHint(toolTip.GetToolTip(sender as Control));
			}
		}

		/// <summary>
		/// When mouse on undo button leave
		/// </summary>
		private void undoBtn_MouseLeave(object sender, EventArgs e)
		{
			// The same hide runs on leave and on mouse down, so a hint never stays up once the
			// user clicks.
			Form form = this.FindForm();
			if (form != null && form is IActionNotify)
				((IActionNotify)form).HideHint();
		}

		/// <summary>
		/// When any control under cursor was clicked
		/// </summary>
		private void undoBtn_MouseDown(object sender, MouseEventArgs e)
		{
			Form form = this.FindForm();
			if (form != null && form is IActionNotify)
				((IActionNotify)form).HideHint();
		}
		/// <summary>
		/// scissorSolder's event
		/// </summary>
		private void scissorSlider_TuningChanged(object sender, EventArgs e)
		{
			// Length 75 and Thickness 2, the designer defaults, pass through unchanged. Only
			// Intension is reversed below.
			switch (toolsManager.CurrentTool)
			{
				case Tool.Scissor:
					Scissor scissor = toolsManager.ToolObject as Scissor;
					scissor.Length = scissorSlider.Length;
					scissor.Thickness = scissorSlider.Thickness;
					// Reverses the slider's direction: the default 8 gives 9, and each step up on
					// the slider is a step down for the tool.
					scissor.Intension = 17 - scissorSlider.Intension;
					break;
			}
		}

		/// <summary>
		/// sharpenSlider' events
		/// </summary>
		private void sharpenSlider_EffectApply(object sender, EventArgs args)
		{
			// Undo and redo states are re-read after applying, since applying may add to the
			// history. This also runs when there is no effect object.
			if (sharpenSlider.EffectObject != null)
			{
				sharpenSlider.EffectObject.Apply();
			}
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}
		/// <summary>
		/// Follows the sharpen pattern: apply the effect if the slider has one, then refresh both
		/// history buttons.
		/// </summary>
		private void blurSlider_EffectApply(object sender, EventArgs args)
		{
			if (blurSlider.BlurObject != null)
			{
				blurSlider.BlurObject.Apply();
			}
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}
		/// <summary>
		/// Same pattern as blur and sharpen, applied through the slider's JitterObject.
		/// </summary>
		private void jitterSlider_EffectApply(object sender, EventArgs args)
		{
			if (jitterSlider.JitterObject != null)
			{
				jitterSlider.JitterObject.Apply();
			}
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}
		/// <summary>
		/// ZebraObject is set by zebraBtn_Click, so before the first zebra click it is null and
		/// only the buttons refresh.
		/// </summary>
		private void zebraSlider_EffectApply(object sender, EventArgs args)
		{
			if (zebraSlider.ZebraObject != null)
			{
				zebraSlider.ZebraObject.Apply();
			}
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}

		/// <summary>
		/// shineSlider's event
		/// </summary>
		private void shineSlider_TuningChanged(object sender, EventArgs e)
		{
			// Reapplies the same three values as the Shiner case in toolsManager_ToolChanged.
			if (toolsManager.CurrentTool == Tool.Shiner)
			{
				Shiner shiner = toolsManager.ToolObject as Shiner;
				shiner.Size = shineSlider.Lenght;
				shiner.Intension = shineSlider.Intension;
				shiner.SelectedColor = shineSlider.SelectedColor;
			}
		}
		/// <summary>
		/// On Move button click
		/// </summary>
		private void moveBtn_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// On Rotate button click
		/// </summary>
		private void rotateBtn_Click(object sender, EventArgs e)
		{
			// Toggle: clicking again while Rotate is current stops it with DyerStoper.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Rotate ? Tool.DyerStoper : Tool.Rotate); ;
		}

		/// <summary>
		/// On Zoom button click
		/// </summary>
		private void zoomBtn_Click(object sender, EventArgs e)
		{
			// Toggles between Tool.Null and Tool.DyerStoper in the same way.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Null ? Tool.DyerStoper : Tool.Null);
		}

		/// <summary>
		/// Center image
		/// </summary>
		private void centerBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			HideAllSliders();
			// Must come before the location and Show calls below, since the DyerStoper handler
			// parks the panel at x 500.
			toolsManager.CurrentTool = Tool.DyerStoper;
			// Fetched after the DyerStoper switch on purpose, because that case disposes and
			// clears every slider's SymbolImage, including emptySlider's.
			emptySlider.SymbolImage = workArea.Localizer.GetImage(XmlNodes.CenterSymbol);
			sliderPanel.Location = new Point(8, 200);
			sliderPanel.Show();
			emptySlider.Show();
			// After centring, the history buttons are re-read from the work area.
			workArea.CenterLayers();
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}
		/// <summary>
		/// On BindToEarsBtn btn click
		/// </summary>
		private void bindToEarsBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			// Clears the other bind buttons so that only one shows as pushed.
			ResetPushButtons(bindToEarsBtn.Parent);
			if (toolsManager.CurrentTool == Tool.WorkAreaBinder)
			{
				WorkAreaBinder tool = (toolsManager.ToolObject as WorkAreaBinder);
				// Pressing the button of the level already active stops the binder. Pressing
				// another level only switches the level on the existing tool.
				if (tool.CurrentBindLevel == BindLevel.Face)
				{
					toolsManager.CurrentTool = Tool.DyerStoper;
					return;
				}
				// Example: with the binder already at Eye, an ears click sets the level to Face
				// and pushes this button. A second ears click then stops the binder.
				tool.CurrentBindLevel = BindLevel.Face;
				bindToEarsBtn.Pushed = true;
				return;
			}
			// Switching tools runs the tool-change handler, whose HideAllSliders clears pushed
			// buttons. Pushed is therefore set only after the switch.
			toolsManager.CurrentTool = Tool.WorkAreaBinder;
			((WorkAreaBinder)toolsManager.ToolObject).CurrentBindLevel = BindLevel.Face;
			bindToEarsBtn.Pushed = true;
		}

		/// <summary>
		/// On BindToEyeBtn click
		/// </summary>
		private void bindToEyeBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			// Same toggle rules as bindToEarsBtn_Click, at the Eye level.
			ResetPushButtons(bindToEyeBtn.Parent);
			if (toolsManager.CurrentTool == Tool.WorkAreaBinder)
			{
				WorkAreaBinder tool = (toolsManager.ToolObject as WorkAreaBinder);
				if (tool.CurrentBindLevel == BindLevel.Eye)
				{
					toolsManager.CurrentTool = Tool.DyerStoper;
					return;
				}
				tool.CurrentBindLevel = BindLevel.Eye;
				bindToEyeBtn.Pushed = true;
				return;
			}
			toolsManager.CurrentTool = Tool.WorkAreaBinder;
			((WorkAreaBinder)toolsManager.ToolObject).CurrentBindLevel = BindLevel.Eye;
			bindToEyeBtn.Pushed = true;
		}

		/// <summary>
		/// On BindToPoint btn click
		/// </summary>
		private void bintToPointBtn_Click(object sender, EventArgs e)
		{
			// Unlike the other bind buttons, this one has no HasLayers check and no reset of
			// pushed buttons. InitializeComponent creates it with Visible false.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Binder ? Tool.DyerStoper : Tool.Binder);
		}

		/// <summary>
		/// On BindToLips btn click
		/// </summary>
		private void bindToLipsBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			// Same toggle rules as bindToEarsBtn_Click, at the Lips level.
			ResetPushButtons(bindToLipsBtn.Parent);
			if (toolsManager.CurrentTool == Tool.WorkAreaBinder)
			{
				WorkAreaBinder tool = (toolsManager.ToolObject as WorkAreaBinder);
				if (tool.CurrentBindLevel == BindLevel.Lips)
				{
					toolsManager.CurrentTool = Tool.DyerStoper;
					return;
				}
				tool.CurrentBindLevel = BindLevel.Lips;
				bindToLipsBtn.Pushed = true;
				return;
			}
			toolsManager.CurrentTool = Tool.WorkAreaBinder;
			((WorkAreaBinder)toolsManager.ToolObject).CurrentBindLevel = BindLevel.Lips;
			bindToLipsBtn.Pushed = true;
		}

		/// <summary>
		/// On EyeDrop click
		/// </summary>
		private void eyeDropBtn_Click(object sender, EventArgs e)
		{
			// Remembers the painting tool in sliderPanel.Tag so the dropper can return to it when
			// the pick ends.
			if (IsPaintingTool(toolsManager.CurrentTool))
			{
				//save tooling state
				sliderPanel.Tag = toolsManager.CurrentTool;
				// Setting Dropper raises the tool change while the painting tool's slider stays
				// visible, and toolsManager_ToolPropertyChanged uses that slider to decide where
				// to return.
				toolsManager.CurrentTool = Tool.Dropper;
			}
			else
			{
				//if We pick color before select brush tool
				//we set last used tool saved in slider panel, 
				if (sliderPanel.Tag != null)
				{
					toolsManager.CurrentTool = (Tool)sliderPanel.Tag;
					// Re-enters this method. The restored tool is a painting tool, so the first
					// branch now runs, saves it and starts the dropper. With nothing saved, the
					// brush is started instead.
					eyeDropBtn.InvokeClick();
				}
				else
					brushBtn.InvokeClick();
			}
		}

		/// <summary>
		/// On brush tool click
		/// </summary>
		private void brushBtn_Click(object sender, EventArgs e)
		{
			// Each of these tool buttons toggles: a click while its tool is current switches to
			// DyerStoper, and otherwise it switches to the tool. The ToolChanged cases then set
			// the slider and the pushed button.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Brush ? Tool.DyerStoper : Tool.Brush);
		}

		/// <summary>
		/// On eraser tool click
		/// </summary>
		private void eraserBtn_Click(object sender, EventArgs e)
		{
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Cleaner ? Tool.DyerStoper : Tool.Cleaner);
		}

		/// <summary>
		/// On diffuser tool click
		/// </summary>
		private void diffuseBtn_Click(object sender, EventArgs e)
		{
			// Toggles the Diffuser, whose settings come from simplePenSlider.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Diffuser ? Tool.DyerStoper : Tool.Diffuser);
		}

		/// <summary>
		/// On colorize tool click
		/// </summary>
		private void colorizeBtn_Click(object sender, EventArgs e)
		{
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Colorizer ? Tool.DyerStoper : Tool.Colorizer);
		}

		/// <summary>
		/// On palette tool click
		/// </summary>
		private void paletteBtn_Click(object sender, EventArgs e)
		{
			// Toggles the Dyer. Its case in toolsManager_ToolChanged changes nothing unless
			// ToolObject is a Dyer.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Dyer ? Tool.DyerStoper : Tool.Dyer);
		}

		/// <summary>
		/// On scatter tool click
		/// </summary>
		private void freeBtn_Click(object sender, EventArgs e)
		{
			// Toggles the Scatter tool, which takes its settings from penSlider through
			// penSlider_TuningChanged.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Scatter ? Tool.DyerStoper : Tool.Scatter);
		}

		/// <summary>
		/// On comb tool click
		/// </summary>
		private void combBtn_Click(object sender, EventArgs e)
		{
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Comb ? Tool.DyerStoper : Tool.Comb);
		}

		/// <summary>
		/// On scissor tool click
		/// </summary>
		private void scissorBtn_Click(object sender, EventArgs e)
		{
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Scissor ? Tool.DyerStoper : Tool.Scissor);
		}

		/// <summary>
		/// On hair color tool click which lead to hair brand tool handle
		/// </summary>
		private void hairColorBtn_Click(object sender, EventArgs e)
		{
			// Unlike thumbView_ThumbClick, this always rebuilds the palette and does not keep the
			// scroll position.
			if (!workArea.HasLayers)
				return;
			//reset thumnbview
			thumbView.ClearItems();
			//init tool
			toolsManager.CurrentTool = Tool.BrandColorer;
			//set preview image
			try
			{
				// Captures each layer's starting state once. Layers that already have an
				// InitialImage keep their first capture.
				foreach (Layer layer in workArea.Layers)
				{
					if (layer.InitialImage == null)
					{
						layer.SaveOriginalState();
					}
				}
				// Read on every call, even when the colorer already has a palette.
				object[] attrArr = workArea.Localizer.GetSequentialAttributes(XmlNodes.BrandPalette, XmlAttributes.BrandColor);
				Color[] palette = new Color[attrArr.Length];
				for (int i = 0; i < palette.Length; i++)
				{
					// Same R;G;B format and failure handling as in thumbView_ThumbClick.
					string[] colorParts = System.Text.RegularExpressions.Regex.Split(attrArr[i].ToString(), ";");
					palette[i] = Color.FromArgb(
						Convert.ToInt32(colorParts[0]),
						Convert.ToInt32(colorParts[1]),
						Convert.ToInt32(colorParts[2]));
				}
				// ToolObject is read after the switch to BrandColorer above, so it is expected to
				// be the colorer.
				BrandColorer bcTool = toolsManager.ToolObject as BrandColorer;
				Size size = new Size(thumbView.ItemSize.Width - 8, thumbView.ItemSize.Height - 8);
				bcTool.ThumbSize = size;
				bcTool.Palette = palette;

				string hint = workArea.Localizer.GetHint((bcTool.Success) ?
					XmlNodes.ColourBranding :
					XmlNodes.ColourBrandingErrorBuildingPalette);
				for (int i = 0; i < bcTool.Thumbnails.Count; i++)
				{
					string tip = string.Format(hint,
						bcTool.Palette[i].R,
						bcTool.Palette[i].G,
						bcTool.Palette[i].B);
					thumbView.AddItem((Image)bcTool.Thumbnails[i], string.Empty, size, tip);
				}
			}
			catch (Exception exc)
			{
				MessageShower.ShowError(exc.Message);
			}
		}
		/// <summary>
		/// On sparkel tool click
		/// </summary>
		private void sparkelBtn_Click(object sender, EventArgs e)
		{
			// Toggles the Shiner, whose Size, Intension and colour come from shineSlider.
			toolsManager.CurrentTool = (toolsManager.CurrentTool == Tool.Shiner ? Tool.DyerStoper : Tool.Shiner);
		}
		/// <summary>
		/// On blur tool click
		/// </summary>
		private void blurBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			//Hide all sliders
			HideAllSliders();
			// Stopping the tool comes first because the DyerStoper handler parks the panel and
			// clears pushed buttons. The Pushed flag and location set below must follow it.
			toolsManager.CurrentTool = Tool.DyerStoper;
			blurBtn.Pushed = true;
			sliderPanel.Location = new Point(8, 200);
			if (workArea.HasLayers)
				blurSlider.SetWorkArea(workArea);
			blurSlider.Show();
			blurSlider.BringToFront();
			// Called after Show and BringToFront, once the slider is the one in view.
			blurSlider.CenterPreviewImage();
		}
		/// <summary>
		/// On grayScale tool click
		/// </summary>
		private void grayScaleBtn_Click(object sender, EventArgs e)
		{
			// Same order as blurBtn_Click: stop the tool, push the button, place the panel, then
			// show the slider.
			if (!workArea.HasLayers)
				return;
			//Hide all sliders
			HideAllSliders();
			toolsManager.CurrentTool = Tool.DyerStoper;
			grayScaleBtn.Pushed = true;
			sliderPanel.Location = new Point(8, 200);
			// Grayscale and sharpen share sharpenSlider; the effect object passed in decides which
			// one it applies.
			if (workArea.HasLayers)
				sharpenSlider.SetWorkArea(workArea, new GrayScaler(workArea));
			sharpenSlider.Show();
			sharpenSlider.BringToFront();
			sharpenSlider.CenterPreviewImage();
		}
		/// <summary>
		/// On sharp tool click
		/// </summary>
		private void sharpBtn_Click(object sender, EventArgs e)
		{
			// Same steps as grayScaleBtn_Click, with a Sharpen object given to the shared
			// sharpenSlider.
			if (!workArea.HasLayers)
				return;
			//Hide all sliders
			HideAllSliders();
			toolsManager.CurrentTool = Tool.DyerStoper;
			sharpBtn.Pushed = true;
			sliderPanel.Location = new Point(8, 200);
			if (workArea.HasLayers)
				sharpenSlider.SetWorkArea(workArea, new Sharpen(workArea));
			sharpenSlider.Show();
			sharpenSlider.BringToFront();
			sharpenSlider.CenterPreviewImage();
		}
		/// <summary>
		/// On zebra tool click
		/// </summary>
		private void zebraBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			//Hide all sliders
			HideAllSliders();
			toolsManager.CurrentTool = Tool.DyerStoper;
			zebraBtn.Pushed = true;
			sliderPanel.Location = new Point(8, 200);
			// A new Zebra is created on each click, so no settings carry over from an earlier use
			// of the effect.
			zebraSlider.ZebraObject = new Zebra(workArea);
			// Slider and Zebra object are both set to 3 so they agree, overriding the designer's
			// 11.
			zebraSlider.CyclesCount = 3;	// set default value
			zebraSlider.ZebraObject.CyclesCount = 3;
			// Create preview image
			if (workArea.HasActiveLayer)
				zebraSlider.PreviewImage = workArea.ActiveLayer.BaseImage;
			else if (workArea.HasCapturedLayers)
				zebraSlider.PreviewImage = workArea.CreateFlatImageFromSelectedLayers();
			else
				zebraSlider.PreviewImage = workArea.CreateFlatImage();
			// The preview set above prefers the active layer's base image, then the selected
			// layers flattened, then the whole image flattened.
			zebraSlider.Show();
			zebraSlider.BringToFront();
		}
		/// <summary>
		/// On jitter tool click
		/// </summary>
		private void jitterBtn_Click(object sender, EventArgs e)
		{
			// Same steps as blurBtn_Click, using jitterSlider.
			if (!workArea.HasLayers)
				return;
			//Hide all sliders
			HideAllSliders();
			toolsManager.CurrentTool = Tool.DyerStoper;
			jitterBtn.Pushed = true;
			sliderPanel.Location = new Point(8, 200);
			if (workArea.HasLayers)
				jitterSlider.SetWorkArea(workArea);
			jitterSlider.Show();
			jitterSlider.BringToFront();
			jitterSlider.CenterPreviewImage();
		}
		/// <summary>
		/// Bind level changed
		/// </summary>
		private void layerBindSlider_BindLevelChanged(object sender, LayerBindSlider.BindLevelEventArgs args)
		{
			// Only applies while the Binder is current, whose ToolObject is cast to LayerBinder
			// here.
			if (toolsManager.CurrentTool == Tool.Binder)
			{
				LayerBinder tool = toolsManager.ToolObject as LayerBinder;
				tool.BindLevel = args.BindLevel;
			}
		}
		/// <summary>
		/// Reset push buttons of the control
		/// </summary>
		private void ResetPushButtons(Control pb)
		{
			// Only direct children are reset. SkinButtons nested deeper, and sliderPanel's
			// sliders, are skipped.
			foreach (Control c in pb.Controls)
				if (c is SkinButton)
					((SkinButton)c).Pushed = false;
		}

		/// <summary>
		/// Reset push buttons of all panel bars
		/// </summary>
		private void ResetPushButtons()
		{
			// Resets every bar in toolsPanelPane, not just the one that hosts sliderPanel.
			foreach (PanelBar pb in toolsPanelPane.Items)
				ResetPushButtons(pb);
		}

		/// <summary>
		/// Hanldes the workArea's event LayerRemoved
		/// </summary>
		private void workArea_LayerRemoved(object sender, EventArgs e)
		{
			//reset slider's panel position if no layers in workarea
			if (this.Visible == false || workArea.HasLayers)
				return;
			// Runs only while visible and once the last layer is gone. It parks the sliders
			// off-screen and clears every bar's pushed buttons.
			sliderPanel.Location = new Point(500, 216);
			ResetPushButtons();
		}
		#region Undo/Redo
		/// <summary>
		/// Add undo event
		/// </summary>
		private void workArea_AddUndoEvent(object sender, EventArgs args)
		{
			// Updates only while visible. ToolsPanel_VisibleChanged re-reads both states when the
			// panel is shown again.
			if (this.Visible == true)
			{
				undoBtn.Enabled = workArea.CanUndo;
				redoBtn.Enabled = workArea.CanRedo;
			}
		}
		/// <summary>
		/// On MouseUP
		/// </summary>
		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			//changing preview for dyer tool
			if (toolsManager.CurrentTool == Tool.Dyer)
			{
				// Refreshes the dyer preview after each mouse release, so it follows the changes
				// made by the stroke just finished.
				if (workArea.HasActiveLayer)
					dyerSlider.PreviewImage = workArea.ActiveLayer.PaintImage;
				else
					dyerSlider.PreviewImage = null;
			}
		}
		/// <summary>
		/// Handles Worarea's event ActiveLayerChanged
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			//undo redo availability if visible
			if (base.Visible == true)
			{
				// base.Visible reads the same Visible flag as the workArea_AddUndoEvent check.
				undoBtn.Enabled = workArea.CanUndo;
				redoBtn.Enabled = workArea.CanRedo;
			}
			if (toolsManager.CurrentTool == Tool.Dyer)
			{
				if (workArea.HasActiveLayer)
					dyerSlider.PreviewImage = workArea.ActiveLayer.PaintImage;
				else
					dyerSlider.PreviewImage = null;
				// Redraws the dyer preview from the new active layer's image, or from null when no
				// layer is active.
				dyerSlider.UpdatePreview();
			}
		}
		#endregion
		private void advancedBtn_Click(object sender, EventArgs e)
		{
			Form parent = this.FindForm();
			if (parent != null)
			{
				// Only one ColourerDlg is kept; an existing one is brought forward instead of
				// opening another.
				foreach (Form form in parent.OwnedForms)
				{
					if (form is ColourerDlg)
					{
						form.BringToFront();
						return;
					}
				}
				// The dialog is modeless. Its Owner is set before Show so that OwnedForms lists it
				// for the lookups here and in the close-on-hide code.
				ColourerDlg frmColorAdv = new ColourerDlg();
				frmColorAdv.Owner = parent;
				// Puts the dialog 2 pixels in from the left of the work area's parent,
				// bottom-aligned with it. For example, Left 10, Bottom 600 and height 200 give
				// (12, 400). Requires workArea.Parent to be set.
				frmColorAdv.Location = new Point(workArea.Parent.Left + 2, workArea.Parent.Bottom - frmColorAdv.Height);

				frmColorAdv.Localize(workArea.Localizer);
				// Subscribed before Show, so closing the dialog brings the host form forward
				// through dlg_Closed.
				frmColorAdv.Closed += new EventHandler(dlg_Closed);
				frmColorAdv.Show();
			}
		}
		/// <summary>
		/// Hanldes ColourerDlg's event Closed
		/// </summary>
		private void dlg_Closed(object sender, EventArgs e)
		{
			// Brings the host form back to the front once the colour dialog closes.
			Form activeForm = this.FindForm();
			if (activeForm != null)
			{
				activeForm.BringToFront();
			}
		}
		/// <summary>
		/// Reset selected layers and rebuild colour thumbs
		/// </summary>
		private void resetBtn_Click(object sender, EventArgs e)
		{
			if (!workArea.HasLayers)
				return;
			// Only selected or focused layers are reset; the others keep their colours.
			foreach (Layer layer in workArea.Layers)
				if (layer.Selected || layer.Focused)
					layer.ResetToOriginal();

			// Switches to the colorer before the cast below, because ToolObject is read only after
			// the switch.
			toolsManager.CurrentTool = Tool.BrandColorer;
			BrandColorer bcTool = toolsManager.ToolObject as BrandColorer;
			int firstVisibleRow = thumbView.FirstVisibleRow;
			thumbView.ClearItems();
			try
			{
				// A palette that already exists is not parsed again; bcTool.Update() is called on
				// it instead.
				if (bcTool.PaletteExist == false)
				{
					object[] strArr = workArea.Localizer.GetSequentialAttributes(XmlNodes.BrandPalette, XmlAttributes.BrandColor);
					Color[] palette = new Color[strArr.Length];
					for (int i = 0; i < palette.Length; i++)
					{
						// Same R;G;B format and failure handling as in thumbView_ThumbClick.
						string[] colorParts = System.Text.RegularExpressions.Regex.Split(strArr[i].ToString(), ";");
						palette[i] = Color.FromArgb(
							Convert.ToInt32(colorParts[0]),
							Convert.ToInt32(colorParts[1]),
							Convert.ToInt32(colorParts[2]));
					}
					bcTool.Palette = palette;
				}
				else
				{
					bcTool.Update();
				}
				Size size = new Size(thumbView.ItemSize.Width - 8, thumbView.ItemSize.Height - 8);
				// Here ThumbSize is set after Palette, but before Thumbnails is read for the new
				// items.
				bcTool.ThumbSize = size;
				string hint = workArea.Localizer.GetHint((bcTool.Success) ?
					XmlNodes.ColourBranding :
					XmlNodes.ColourBrandingErrorBuildingPalette);
				for (int i = 0; i < bcTool.Thumbnails.Count; i++)
				{
					string tip = string.Format(hint,
						bcTool.Palette[i].R,
						bcTool.Palette[i].G,
						bcTool.Palette[i].B);
					thumbView.AddItem((Image)bcTool.Thumbnails[i], string.Empty, size, tip);
				}
			}
			catch (Exception exc)
			{
				MessageShower.ShowError(exc.Message);
			}
			// The scroll row is restored even after an error, when the list may be empty or partly
			// filled.
			thumbView.FirstVisibleRow = firstVisibleRow;
		}
		#endregion
		#region Controls initialization
		/// <summary>
		/// Every slider docks to fill the 208×208 sliderPanel, so they overlap, and the one brought
		/// to front is the one seen.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsPanel));
			this.toolsPanelPane = new Bradanor.SA.Gui.PanelPane();
			this.bindingPanelBar = new Bradanor.SA.Gui.PanelBar();
			this.bindToEarsBtn = new Bradanor.SA.Gui.SkinButton();
			this.bindToLipsBtn = new Bradanor.SA.Gui.SkinButton();
			this.bindToEyeBtn = new Bradanor.SA.Gui.SkinButton();
			this.bintToPointBtn = new Bradanor.SA.Gui.SkinButton();
			this.sliderPanel = new System.Windows.Forms.Panel();
			this.sharpenSlider = new Bradanor.SA.Effects.SharpenSlider();
			this.blurSlider = new Bradanor.SA.Effects.BlurSlider();
			this.zebraSlider = new Bradanor.SA.Effects.ZebraSlider();
			this.dyerSlider = new Bradanor.SA.Tools.DyerSlider();
			this.combSlider = new Bradanor.SA.Tools.CombSlider();
			this.brushSlider = new Bradanor.SA.Tools.BrushSlider();
			this.simplePenSlider = new Bradanor.SA.Tools.SimplePenSlider();
			this.penSlider = new Bradanor.SA.Tools.PenSlider();
			this.scissorSlider = new Bradanor.SA.Tools.ScissorSlider();
			this.colorizerSlider = new Bradanor.SA.Tools.ColorizerSlider();
			this.emptySlider = new Bradanor.SA.Tools.Slider();
			this.layerBindSlider = new Bradanor.SA.Tools.LayerBindSlider();
			this.shineSlider = new Bradanor.SA.Tools.ShineSlider();
			this.jitterSlider = new Bradanor.SA.Effects.JitterSlider();
			this.coloursPanelBar = new Bradanor.SA.Gui.PanelBar();
			this.resetBtn = new Bradanor.SA.Gui.SkinButton();
			this.advancedBtn = new Bradanor.SA.Gui.SkinButton();
			this.thumbView = new Bradanor.SA.Gui.ThumbView();
			this.paintingPanelBar = new Bradanor.SA.Gui.PanelBar();
			this.eyeDropBtn = new Bradanor.SA.Gui.SkinButton();
			this.eraserBtn = new Bradanor.SA.Gui.SkinButton();
			this.brushBtn = new Bradanor.SA.Gui.SkinButton();
			this.effectsPanelBar = new Bradanor.SA.Gui.PanelBar();
			this.sparkelBtn = new Bradanor.SA.Gui.SkinButton();
			this.jitterBtn = new Bradanor.SA.Gui.SkinButton();
			this.grayScaleBtn = new Bradanor.SA.Gui.SkinButton();
			this.zebraBtn = new Bradanor.SA.Gui.SkinButton();
			this.sharpBtn = new Bradanor.SA.Gui.SkinButton();
			this.blurBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolsManager = new Bradanor.SA.Tools.ToolsManager(this.components);
			this.label2 = new Bradanor.SA.Gui.SkinLabel();
			this.label1 = new Bradanor.SA.Gui.SkinLabel();
			this.undoRedoPanel = new Bradanor.SA.Gui.GradientPanel();
			this.redoBtn = new Bradanor.SA.Gui.SkinButton();
			this.undoBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.toolsPanelPane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindingPanelBar)).BeginInit();
			this.bindingPanelBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bindToEarsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindToLipsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindToEyeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bintToPointBtn)).BeginInit();
			this.sliderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.coloursPanelBar)).BeginInit();
			this.coloursPanelBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.resetBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.advancedBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paintingPanelBar)).BeginInit();
			this.paintingPanelBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.eyeDropBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eraserBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.brushBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.effectsPanelBar)).BeginInit();
			this.effectsPanelBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sparkelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.jitterBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grayScaleBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zebraBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sharpBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.blurBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			this.undoRedoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.redoBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.undoBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// toolsPanelPane
			// 
			this.toolsPanelPane.ActivePanel = -1;
			this.toolsPanelPane.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.toolsPanelPane.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(204)));
			this.toolsPanelPane.ForeColor = System.Drawing.Color.DarkGreen;
			this.toolsPanelPane.Items.AddRange(new System.Windows.Forms.Control[] {
            this.bindingPanelBar,
            this.coloursPanelBar,
            this.paintingPanelBar,
            this.effectsPanelBar});
			this.toolsPanelPane.Location = new System.Drawing.Point(0, 48);
			this.toolsPanelPane.Name = "toolsPanelPane";
			this.toolsPanelPane.PaintFromSkins = true;
			this.toolsPanelPane.PanelHeaderHeight = 36;
			this.toolsPanelPane.Size = new System.Drawing.Size(232, 584);
			this.toolsPanelPane.SkinGroup = new Bradanor.SA.Gui.PanelPane.PanelPaneSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null);
			this.toolsPanelPane.TabIndex = 3;
			// 
			// bindingPanelBar
			// 
			this.bindingPanelBar.Controls.Add(this.bindToEarsBtn);
			this.bindingPanelBar.Controls.Add(this.bindToLipsBtn);
			this.bindingPanelBar.Controls.Add(this.bindToEyeBtn);
			this.bindingPanelBar.Controls.Add(this.bintToPointBtn);
			this.bindingPanelBar.Controls.Add(this.sliderPanel);
			this.bindingPanelBar.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.bindingPanelBar.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(1)), true);
			this.bindingPanelBar.ForeColor = System.Drawing.Color.Olive;
			this.bindingPanelBar.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(180)))), ((int)(((byte)(204)))));
			this.bindingPanelBar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(238)))));
			this.bindingPanelBar.HeaderText = "Binding Tool";
			this.bindingPanelBar.HeaderTextEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(207)))), ((int)(((byte)(223)))));
			this.bindingPanelBar.HeaderTextStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(152)))), ((int)(((byte)(188)))));
			this.bindingPanelBar.Name = "bindingPanelBar";
			this.bindingPanelBar.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.bindingPanelBar.TabIndex = 0;
			this.bindingPanelBar.Text = "bindingPanelBar";
			this.bindingPanelBar.StateChanged += new Bradanor.SA.Gui.PanelBar.StateChangedHandler(this.bindingPanelBar_StateChanged);
			this.bindingPanelBar.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.bindingPanelBar.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.bindingPanelBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// bindToEarsBtn
			// 
			this.bindToEarsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.bindToEarsBtn.ForeColor = System.Drawing.Color.Transparent;
			this.bindToEarsBtn.Location = new System.Drawing.Point(153, 40);
			this.bindToEarsBtn.LockResize = false;
			this.bindToEarsBtn.Name = "bindToEarsBtn";
			this.bindToEarsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("bindToEarsBtn.NormalSkin")));
			this.bindToEarsBtn.ShowPushing = true;
			this.bindToEarsBtn.ShowShadow = false;
			this.bindToEarsBtn.Size = new System.Drawing.Size(56, 56);
			this.bindToEarsBtn.TabIndex = 27;
			this.toolTip.SetToolTip(this.bindToEarsBtn, "Ears position");
			this.bindToEarsBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bindToEarsBtn.Click += new System.EventHandler(this.bindToEarsBtn_Click);
			// 
			// bindToLipsBtn
			// 
			this.bindToLipsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.bindToLipsBtn.ForeColor = System.Drawing.Color.Transparent;
			this.bindToLipsBtn.Location = new System.Drawing.Point(87, 40);
			this.bindToLipsBtn.LockResize = false;
			this.bindToLipsBtn.Name = "bindToLipsBtn";
			this.bindToLipsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("bindToLipsBtn.NormalSkin")));
			this.bindToLipsBtn.ShowPushing = true;
			this.bindToLipsBtn.ShowShadow = false;
			this.bindToLipsBtn.Size = new System.Drawing.Size(56, 56);
			this.bindToLipsBtn.TabIndex = 26;
			this.bindToLipsBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bindToLipsBtn.Click += new System.EventHandler(this.bindToLipsBtn_Click);
			this.bindToLipsBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.bindToLipsBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.bindToLipsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// bindToEyeBtn
			// 
			this.bindToEyeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.bindToEyeBtn.ForeColor = System.Drawing.Color.Transparent;
			this.bindToEyeBtn.Location = new System.Drawing.Point(21, 40);
			this.bindToEyeBtn.LockResize = false;
			this.bindToEyeBtn.Name = "bindToEyeBtn";
			this.bindToEyeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("bindToEyeBtn.NormalSkin")));
			this.bindToEyeBtn.ShowPushing = true;
			this.bindToEyeBtn.ShowShadow = false;
			this.bindToEyeBtn.Size = new System.Drawing.Size(56, 56);
			this.bindToEyeBtn.TabIndex = 24;
			this.bindToEyeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bindToEyeBtn.Click += new System.EventHandler(this.bindToEyeBtn_Click);
			this.bindToEyeBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.bindToEyeBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.bindToEyeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// bintToPointBtn
			// 
			this.bintToPointBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.bintToPointBtn.ForeColor = System.Drawing.Color.Transparent;
			this.bintToPointBtn.Location = new System.Drawing.Point(48, 120);
			this.bintToPointBtn.LockResize = false;
			this.bintToPointBtn.Name = "bintToPointBtn";
			this.bintToPointBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("bintToPointBtn.NormalSkin")));
			this.bintToPointBtn.ShowPushing = true;
			this.bintToPointBtn.ShowShadow = false;
			this.bintToPointBtn.Size = new System.Drawing.Size(64, 68);
			this.bintToPointBtn.TabIndex = 23;
			this.bintToPointBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bintToPointBtn.Visible = false;
			this.bintToPointBtn.Click += new System.EventHandler(this.bintToPointBtn_Click);
			this.bintToPointBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.bintToPointBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.bintToPointBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// sliderPanel
			// 
			this.sliderPanel.BackColor = System.Drawing.Color.Transparent;
			this.sliderPanel.Controls.Add(this.sharpenSlider);
			this.sliderPanel.Controls.Add(this.blurSlider);
			this.sliderPanel.Controls.Add(this.zebraSlider);
			this.sliderPanel.Controls.Add(this.dyerSlider);
			this.sliderPanel.Controls.Add(this.combSlider);
			this.sliderPanel.Controls.Add(this.brushSlider);
			this.sliderPanel.Controls.Add(this.simplePenSlider);
			this.sliderPanel.Controls.Add(this.penSlider);
			this.sliderPanel.Controls.Add(this.scissorSlider);
			this.sliderPanel.Controls.Add(this.colorizerSlider);
			this.sliderPanel.Controls.Add(this.emptySlider);
			this.sliderPanel.Controls.Add(this.layerBindSlider);
			this.sliderPanel.Controls.Add(this.shineSlider);
			this.sliderPanel.Controls.Add(this.jitterSlider);
			this.sliderPanel.ImeMode = System.Windows.Forms.ImeMode.On;
			this.sliderPanel.Location = new System.Drawing.Point(8, 200);
			this.sliderPanel.Name = "sliderPanel";
			this.sliderPanel.Size = new System.Drawing.Size(208, 208);
			this.sliderPanel.TabIndex = 21;
			this.sliderPanel.Visible = false;
			// 
			// sharpenSlider
			// 
			this.sharpenSlider.BackColor = System.Drawing.SystemColors.Control;
			this.sharpenSlider.CornerRadius = 10;
			this.sharpenSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sharpenSlider.EffectObject = null;
			this.sharpenSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.sharpenSlider.Location = new System.Drawing.Point(0, 0);
			this.sharpenSlider.Name = "sharpenSlider";
			this.sharpenSlider.Size = new System.Drawing.Size(208, 208);
			this.sharpenSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.sharpenSlider.TabIndex = 27;
			this.sharpenSlider.Visible = false;
			this.sharpenSlider.EffectApply += new Bradanor.SA.Effects.SharpenSlider.EffectEventHandler(this.sharpenSlider_EffectApply);
			// 
			// blurSlider
			// 
			this.blurSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.blurSlider.BlurObject = null;
			this.blurSlider.CornerRadius = 10;
			this.blurSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.blurSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.blurSlider.Intensity = 0;
			this.blurSlider.Location = new System.Drawing.Point(0, 0);
			this.blurSlider.Name = "blurSlider";
			this.blurSlider.Size = new System.Drawing.Size(208, 208);
			this.blurSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.blurSlider.TabIndex = 26;
			this.blurSlider.Visible = false;
			this.blurSlider.Weight = 0;
			this.blurSlider.EffectApply += new Bradanor.SA.Effects.BlurSlider.EffectEventHandler(this.blurSlider_EffectApply);
			// 
			// zebraSlider
			// 
			this.zebraSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.zebraSlider.CornerRadius = 10;
			this.zebraSlider.CyclesCount = 11;
			this.zebraSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.zebraSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.zebraSlider.Location = new System.Drawing.Point(0, 0);
			this.zebraSlider.Name = "zebraSlider";
			this.zebraSlider.Palette = new System.Drawing.Color[] {
        System.Drawing.Color.Red,
        System.Drawing.Color.Orange,
        System.Drawing.Color.Yellow,
        System.Drawing.Color.Green,
        System.Drawing.Color.LightBlue,
        System.Drawing.Color.Blue,
        System.Drawing.Color.Violet};
			this.zebraSlider.PreviewImage = null;
			this.zebraSlider.Size = new System.Drawing.Size(208, 208);
			this.zebraSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.zebraSlider.TabIndex = 25;
			this.zebraSlider.Visible = false;
			this.zebraSlider.ZebraObject = null;
			this.zebraSlider.EffectApply += new Bradanor.SA.Effects.ZebraSlider.EffectEventHandler(this.zebraSlider_EffectApply);
			// 
			// dyerSlider
			// 
			this.dyerSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.dyerSlider.CornerRadius = 10;
			this.dyerSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dyerSlider.DyerObject = null;
			this.dyerSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.dyerSlider.Location = new System.Drawing.Point(0, 0);
			this.dyerSlider.Name = "dyerSlider";
			this.dyerSlider.PreviewImage = ((System.Drawing.Image)(resources.GetObject("dyerSlider.PreviewImage")));
			this.dyerSlider.SelectedColor = System.Drawing.Color.Silver;
			this.dyerSlider.Size = new System.Drawing.Size(208, 208);
			this.dyerSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.dyerSlider.TabIndex = 22;
			this.dyerSlider.Visible = false;
			// 
			// combSlider
			// 
			this.combSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.combSlider.CornerRadius = 10;
			this.combSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.combSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.combSlider.Length = 70;
			this.combSlider.Location = new System.Drawing.Point(0, 0);
			this.combSlider.Name = "combSlider";
			this.combSlider.Size = new System.Drawing.Size(208, 208);
			this.combSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.combSlider.TabIndex = 23;
			this.combSlider.Thickness = 2;
			this.combSlider.Visible = false;
			this.combSlider.TuningChanged += new System.EventHandler(this.combSlider_TuningChanged);
			// 
			// brushSlider
			// 
			this.brushSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.brushSlider.CornerRadius = 10;
			this.brushSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.brushSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.brushSlider.Intensivity = 50;
			this.brushSlider.Location = new System.Drawing.Point(0, 0);
			this.brushSlider.Name = "brushSlider";
			this.brushSlider.PenTransparency = 128;
			this.brushSlider.PenWidth = 50;
			this.brushSlider.SelectedColor = System.Drawing.Color.Gray;
			this.brushSlider.Size = new System.Drawing.Size(208, 208);
			this.brushSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.brushSlider.TabIndex = 22;
			this.brushSlider.Visible = false;
			this.brushSlider.TuningChanged += new System.EventHandler(this.brushSlider_TuningChanged);
			// 
			// simplePenSlider
			// 
			this.simplePenSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.simplePenSlider.CornerRadius = 10;
			this.simplePenSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.simplePenSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.simplePenSlider.Location = new System.Drawing.Point(0, 0);
			this.simplePenSlider.Name = "simplePenSlider";
			this.simplePenSlider.PenWidth = 50;
			this.simplePenSlider.Size = new System.Drawing.Size(208, 208);
			this.simplePenSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.simplePenSlider.TabIndex = 21;
			this.simplePenSlider.Visible = false;
			this.simplePenSlider.TuningChanged += new System.EventHandler(this.simplePenSlider_TuningChanged);
			// 
			// penSlider
			// 
			this.penSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.penSlider.CornerRadius = 12;
			this.penSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.penSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.penSlider.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.penSlider.Intensivity = 20;
			this.penSlider.Location = new System.Drawing.Point(0, 0);
			this.penSlider.Name = "penSlider";
			this.penSlider.PenWidth = 50;
			this.penSlider.Size = new System.Drawing.Size(208, 208);
			this.penSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.penSlider.TabIndex = 20;
			this.penSlider.Visible = false;
			this.penSlider.TuningChanged += new System.EventHandler(this.penSlider_TuningChanged);
			// 
			// scissorSlider
			// 
			this.scissorSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.scissorSlider.CornerRadius = 10;
			this.scissorSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scissorSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.scissorSlider.Intension = 8;
			this.scissorSlider.Length = 75;
			this.scissorSlider.Location = new System.Drawing.Point(0, 0);
			this.scissorSlider.Name = "scissorSlider";
			this.scissorSlider.Size = new System.Drawing.Size(208, 208);
			this.scissorSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.scissorSlider.TabIndex = 24;
			this.scissorSlider.Thickness = 2;
			this.scissorSlider.Visible = false;
			this.scissorSlider.TuningChanged += new System.EventHandler(this.scissorSlider_TuningChanged);
			// 
			// colorizerSlider
			// 
			this.colorizerSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.colorizerSlider.CornerRadius = 10;
			this.colorizerSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colorizerSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.colorizerSlider.Fade = 0.5F;
			this.colorizerSlider.Location = new System.Drawing.Point(0, 0);
			this.colorizerSlider.Name = "colorizerSlider";
			this.colorizerSlider.Radius = 25;
			this.colorizerSlider.SelectedColor = System.Drawing.Color.Gray;
			this.colorizerSlider.Size = new System.Drawing.Size(208, 208);
			this.colorizerSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.colorizerSlider.TabIndex = 32;
			this.colorizerSlider.Visible = false;
			this.colorizerSlider.TuningChanged += new System.EventHandler(this.colorizerSlider_TuningChanged);
			// 
			// emptySlider
			// 
			this.emptySlider.BackColor = System.Drawing.SystemColors.Control;
			this.emptySlider.CornerRadius = 10;
			this.emptySlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emptySlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.emptySlider.Location = new System.Drawing.Point(0, 0);
			this.emptySlider.Name = "emptySlider";
			this.emptySlider.Size = new System.Drawing.Size(208, 208);
			this.emptySlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.emptySlider.TabIndex = 31;
			// 
			// layerBindSlider
			// 
			this.layerBindSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.layerBindSlider.CornerRadius = 10;
			this.layerBindSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layerBindSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.layerBindSlider.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.layerBindSlider.Location = new System.Drawing.Point(0, 0);
			this.layerBindSlider.Name = "layerBindSlider";
			this.layerBindSlider.Size = new System.Drawing.Size(208, 208);
			this.layerBindSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.layerBindSlider.TabIndex = 30;
			this.layerBindSlider.BindLevelChanged += new Bradanor.SA.Tools.LayerBindSlider.BindLevelChangedHandler(this.layerBindSlider_BindLevelChanged);
			// 
			// shineSlider
			// 
			this.shineSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.shineSlider.CornerRadius = 10;
			this.shineSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.shineSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.shineSlider.Intension = 2;
			this.shineSlider.Lenght = 7;
			this.shineSlider.Location = new System.Drawing.Point(0, 0);
			this.shineSlider.Name = "shineSlider";
			this.shineSlider.SelectedColor = System.Drawing.Color.White;
			this.shineSlider.Size = new System.Drawing.Size(208, 208);
			this.shineSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.shineSlider.TabIndex = 29;
			this.shineSlider.Visible = false;
			this.shineSlider.TuningChanged += new System.EventHandler(this.shineSlider_TuningChanged);
			// 
			// jitterSlider
			// 
			this.jitterSlider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.jitterSlider.CornerRadius = 10;
			this.jitterSlider.Degree = ((short)(0));
			this.jitterSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jitterSlider.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.jitterSlider.JitterObject = null;
			this.jitterSlider.Location = new System.Drawing.Point(0, 0);
			this.jitterSlider.Name = "jitterSlider";
			this.jitterSlider.Size = new System.Drawing.Size(208, 208);
			this.jitterSlider.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.jitterSlider.TabIndex = 28;
			this.jitterSlider.EffectApply += new Bradanor.SA.Effects.JitterSlider.EffectEventHandler(this.jitterSlider_EffectApply);
			// 
			// coloursPanelBar
			// 
			this.coloursPanelBar.Controls.Add(this.resetBtn);
			this.coloursPanelBar.Controls.Add(this.advancedBtn);
			this.coloursPanelBar.Controls.Add(this.thumbView);
			this.coloursPanelBar.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.coloursPanelBar.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.coloursPanelBar.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(180)))), ((int)(((byte)(204)))));
			this.coloursPanelBar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(238)))));
			this.coloursPanelBar.HeaderText = "Colours Tool";
			this.coloursPanelBar.HeaderTextEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(207)))), ((int)(((byte)(223)))));
			this.coloursPanelBar.HeaderTextStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(152)))), ((int)(((byte)(188)))));
			this.coloursPanelBar.Name = "coloursPanelBar";
			this.coloursPanelBar.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.coloursPanelBar.TabIndex = 0;
			this.coloursPanelBar.Text = "coloursPanelBar";
			this.coloursPanelBar.StateChanged += new Bradanor.SA.Gui.PanelBar.StateChangedHandler(this.coloursPanelBar_StateChanged);
			this.coloursPanelBar.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.coloursPanelBar.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.coloursPanelBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// resetBtn
			// 
			this.resetBtn.BackColor = System.Drawing.Color.Transparent;
			this.resetBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.resetBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.resetBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.resetBtn.Location = new System.Drawing.Point(16, 435);
			this.resetBtn.LockResize = false;
			this.resetBtn.Name = "resetBtn";
			this.resetBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("resetBtn.NormalSkin")));
			this.resetBtn.ShowPushing = true;
			this.resetBtn.ShowShadow = false;
			this.resetBtn.Size = new System.Drawing.Size(194, 25);
			this.resetBtn.TabIndex = 22;
			this.resetBtn.Text = "Reset";
			this.resetBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.resetBtn.Click += new System.EventHandler(this.resetBtn_Click);
			this.resetBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.resetBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.resetBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// advancedBtn
			// 
			this.advancedBtn.BackColor = System.Drawing.Color.Transparent;
			this.advancedBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.advancedBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.advancedBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.advancedBtn.Location = new System.Drawing.Point(16, 411);
			this.advancedBtn.LockResize = false;
			this.advancedBtn.Name = "advancedBtn";
			this.advancedBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("advancedBtn.NormalSkin")));
			this.advancedBtn.ShowPushing = true;
			this.advancedBtn.ShowShadow = false;
			this.advancedBtn.Size = new System.Drawing.Size(194, 25);
			this.advancedBtn.TabIndex = 20;
			this.advancedBtn.Text = "Advanced";
			this.advancedBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.advancedBtn.Click += new System.EventHandler(this.advancedBtn_Click);
			this.advancedBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.advancedBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.advancedBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// thumbView
			// 
			this.thumbView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = System.Drawing.Color.Transparent;
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.LoadFromDirectory = false;
			this.thumbView.Location = new System.Drawing.Point(3, 37);
			this.thumbView.Name = "thumbView";
			this.thumbView.Size = new System.Drawing.Size(222, 372);
			this.thumbView.StartColor = System.Drawing.Color.Transparent;
			this.thumbView.TabIndex = 21;
			this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
			this.thumbView.ThumbClick += new Bradanor.SA.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// paintingPanelBar
			// 
			this.paintingPanelBar.Controls.Add(this.eyeDropBtn);
			this.paintingPanelBar.Controls.Add(this.eraserBtn);
			this.paintingPanelBar.Controls.Add(this.brushBtn);
			this.paintingPanelBar.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.paintingPanelBar.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.paintingPanelBar.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(180)))), ((int)(((byte)(204)))));
			this.paintingPanelBar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(238)))));
			this.paintingPanelBar.HeaderText = "Painting Tool";
			this.paintingPanelBar.HeaderTextEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(207)))), ((int)(((byte)(223)))));
			this.paintingPanelBar.HeaderTextStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(152)))), ((int)(((byte)(188)))));
			this.paintingPanelBar.Name = "paintingPanelBar";
			this.paintingPanelBar.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.paintingPanelBar.TabIndex = 0;
			this.paintingPanelBar.Text = "paintingPanelBar";
			this.paintingPanelBar.StateChanged += new Bradanor.SA.Gui.PanelBar.StateChangedHandler(this.paintingPanelBar_StateChanged);
			this.paintingPanelBar.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.paintingPanelBar.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.paintingPanelBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// eyeDropBtn
			// 
			this.eyeDropBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.eyeDropBtn.Location = new System.Drawing.Point(144, 40);
			this.eyeDropBtn.LockResize = false;
			this.eyeDropBtn.Name = "eyeDropBtn";
			this.eyeDropBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eyeDropBtn.NormalSkin")));
			this.eyeDropBtn.ShowPushing = true;
			this.eyeDropBtn.ShowShadow = false;
			this.eyeDropBtn.Size = new System.Drawing.Size(64, 64);
			this.eyeDropBtn.TabIndex = 27;
			this.eyeDropBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.eyeDropBtn.Click += new System.EventHandler(this.eyeDropBtn_Click);
			this.eyeDropBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.eyeDropBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.eyeDropBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// eraserBtn
			// 
			this.eraserBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.eraserBtn.Location = new System.Drawing.Point(80, 39);
			this.eraserBtn.LockResize = false;
			this.eraserBtn.Name = "eraserBtn";
			this.eraserBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("eraserBtn.NormalSkin")));
			this.eraserBtn.ShowPushing = true;
			this.eraserBtn.ShowShadow = false;
			this.eraserBtn.Size = new System.Drawing.Size(64, 64);
			this.eraserBtn.TabIndex = 23;
			this.eraserBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.eraserBtn.Click += new System.EventHandler(this.eraserBtn_Click);
			this.eraserBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.eraserBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.eraserBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// brushBtn
			// 
			this.brushBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.brushBtn.Location = new System.Drawing.Point(16, 39);
			this.brushBtn.LockResize = false;
			this.brushBtn.Name = "brushBtn";
			this.brushBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("brushBtn.NormalSkin")));
			this.brushBtn.ShowPushing = true;
			this.brushBtn.ShowShadow = false;
			this.brushBtn.Size = new System.Drawing.Size(64, 64);
			this.brushBtn.TabIndex = 22;
			this.brushBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.brushBtn.Click += new System.EventHandler(this.brushBtn_Click);
			this.brushBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.brushBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.brushBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// effectsPanelBar
			// 
			this.effectsPanelBar.Controls.Add(this.sparkelBtn);
			this.effectsPanelBar.Controls.Add(this.jitterBtn);
			this.effectsPanelBar.Controls.Add(this.grayScaleBtn);
			this.effectsPanelBar.Controls.Add(this.zebraBtn);
			this.effectsPanelBar.Controls.Add(this.sharpBtn);
			this.effectsPanelBar.Controls.Add(this.blurBtn);
			this.effectsPanelBar.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.effectsPanelBar.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
			this.effectsPanelBar.HeaderEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(180)))), ((int)(((byte)(204)))));
			this.effectsPanelBar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(238)))));
			this.effectsPanelBar.HeaderText = "Effects";
			this.effectsPanelBar.HeaderTextEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(207)))), ((int)(((byte)(223)))));
			this.effectsPanelBar.HeaderTextStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(162)))), ((int)(((byte)(152)))), ((int)(((byte)(188)))));
			this.effectsPanelBar.Name = "effectsPanelBar";
			this.effectsPanelBar.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.effectsPanelBar.TabIndex = 0;
			this.effectsPanelBar.Text = "panelBar1";
			this.effectsPanelBar.StateChanged += new Bradanor.SA.Gui.PanelBar.StateChangedHandler(this.effectsPanelBar_StateChanged);
			this.effectsPanelBar.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.effectsPanelBar.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.effectsPanelBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// sparkelBtn
			// 
			this.sparkelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.sparkelBtn.Location = new System.Drawing.Point(144, 40);
			this.sparkelBtn.LockResize = false;
			this.sparkelBtn.Name = "sparkelBtn";
			this.sparkelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("sparkelBtn.NormalSkin")));
			this.sparkelBtn.ShowPushing = true;
			this.sparkelBtn.ShowShadow = false;
			this.sparkelBtn.Size = new System.Drawing.Size(56, 56);
			this.sparkelBtn.TabIndex = 19;
			this.sparkelBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.sparkelBtn.Click += new System.EventHandler(this.sparkelBtn_Click);
			this.sparkelBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.sparkelBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.sparkelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// jitterBtn
			// 
			this.jitterBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.jitterBtn.Location = new System.Drawing.Point(80, 40);
			this.jitterBtn.LockResize = false;
			this.jitterBtn.Name = "jitterBtn";
			this.jitterBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("jitterBtn.NormalSkin")));
			this.jitterBtn.ShowPushing = true;
			this.jitterBtn.ShowShadow = false;
			this.jitterBtn.Size = new System.Drawing.Size(56, 56);
			this.jitterBtn.TabIndex = 18;
			this.jitterBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.jitterBtn.Click += new System.EventHandler(this.jitterBtn_Click);
			this.jitterBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.jitterBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.jitterBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// grayScaleBtn
			// 
			this.grayScaleBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.grayScaleBtn.Location = new System.Drawing.Point(16, 40);
			this.grayScaleBtn.LockResize = false;
			this.grayScaleBtn.Name = "grayScaleBtn";
			this.grayScaleBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("grayScaleBtn.NormalSkin")));
			this.grayScaleBtn.ShowPushing = true;
			this.grayScaleBtn.ShowShadow = false;
			this.grayScaleBtn.Size = new System.Drawing.Size(56, 56);
			this.grayScaleBtn.TabIndex = 17;
			this.grayScaleBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.grayScaleBtn.Click += new System.EventHandler(this.grayScaleBtn_Click);
			this.grayScaleBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.grayScaleBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.grayScaleBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// zebraBtn
			// 
			this.zebraBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.zebraBtn.Location = new System.Drawing.Point(144, 104);
			this.zebraBtn.LockResize = false;
			this.zebraBtn.Name = "zebraBtn";
			this.zebraBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("zebraBtn.NormalSkin")));
			this.zebraBtn.ShowPushing = true;
			this.zebraBtn.ShowShadow = false;
			this.zebraBtn.Size = new System.Drawing.Size(56, 56);
			this.zebraBtn.TabIndex = 16;
			this.zebraBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.zebraBtn.Click += new System.EventHandler(this.zebraBtn_Click);
			this.zebraBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.zebraBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.zebraBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// sharpBtn
			// 
			this.sharpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.sharpBtn.Location = new System.Drawing.Point(80, 104);
			this.sharpBtn.LockResize = false;
			this.sharpBtn.Name = "sharpBtn";
			this.sharpBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("sharpBtn.NormalSkin")));
			this.sharpBtn.ShowPushing = true;
			this.sharpBtn.ShowShadow = false;
			this.sharpBtn.Size = new System.Drawing.Size(56, 56);
			this.sharpBtn.TabIndex = 15;
			this.sharpBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.sharpBtn.Click += new System.EventHandler(this.sharpBtn_Click);
			this.sharpBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.sharpBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.sharpBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// blurBtn
			// 
			this.blurBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.blurBtn.Location = new System.Drawing.Point(16, 104);
			this.blurBtn.LockResize = false;
			this.blurBtn.Name = "blurBtn";
			this.blurBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("blurBtn.NormalSkin")));
			this.blurBtn.ShowPushing = true;
			this.blurBtn.ShowShadow = false;
			this.blurBtn.Size = new System.Drawing.Size(56, 56);
			this.blurBtn.TabIndex = 14;
			this.blurBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.blurBtn.Click += new System.EventHandler(this.blurBtn_Click);
			this.blurBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.blurBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.blurBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// toolsManager
			// 
			this.toolsManager.SelectedColor = System.Drawing.Color.White;
			this.toolsManager.ToolChanged += new Bradanor.SA.Tools.ToolsManager.ToolChangedHandler(this.toolsManager_ToolChanged);
			this.toolsManager.ToolPropertyChanged += new Bradanor.SA.Tools.ToolsManager.ToolPropertyChangedHandler(this.toolsManager_ToolPropertyChanged);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(1)), true);
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
			this.label2.Location = new System.Drawing.Point(47, 264);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 14);
			this.label2.TabIndex = 31;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(1)), true);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
			this.label1.Location = new System.Drawing.Point(48, 227);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 14);
			this.label1.TabIndex = 29;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// undoRedoPanel
			// 
			this.undoRedoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.undoRedoPanel.Caption = null;
			this.undoRedoPanel.CenterBackground = false;
			this.undoRedoPanel.Controls.Add(this.redoBtn);
			this.undoRedoPanel.Controls.Add(this.undoBtn);
			this.undoRedoPanel.CornerRadius = 0;
			this.undoRedoPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.undoRedoPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.undoRedoPanel.HorizontalScroll = false;
			this.undoRedoPanel.InnerShadow = false;
			this.undoRedoPanel.Location = new System.Drawing.Point(0, 0);
			this.undoRedoPanel.Name = "undoRedoPanel";
			this.undoRedoPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.undoRedoPanel.ShowShadow = false;
			this.undoRedoPanel.Size = new System.Drawing.Size(233, 49);
			this.undoRedoPanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.undoRedoPanel.TabIndex = 53;
			this.undoRedoPanel.VerticalScroll = false;
			// 
			// redoBtn
			// 
			this.redoBtn.BackColor = System.Drawing.Color.Transparent;
			this.redoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.redoBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(204)));
			this.redoBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.redoBtn.Location = new System.Drawing.Point(119, 8);
			this.redoBtn.LockResize = false;
			this.redoBtn.Name = "redoBtn";
			this.redoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("redoBtn.NormalSkin")));
			this.redoBtn.ShowShadow = false;
			this.redoBtn.Size = new System.Drawing.Size(97, 30);
			this.redoBtn.TabIndex = 1;
			this.redoBtn.Text = "Redo";
			this.redoBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.redoBtn.TextOffset = 15;
			this.redoBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.redoBtn.Click += new System.EventHandler(this.redoBtn_Click);
			this.redoBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.redoBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.redoBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// undoBtn
			// 
			this.undoBtn.BackColor = System.Drawing.Color.Transparent;
			this.undoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.undoBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((byte)(204)));
			this.undoBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.undoBtn.Location = new System.Drawing.Point(16, 8);
			this.undoBtn.LockResize = false;
			this.undoBtn.Name = "undoBtn";
			this.undoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("undoBtn.NormalSkin")));
			this.undoBtn.ShowShadow = false;
			this.undoBtn.Size = new System.Drawing.Size(97, 30);
			this.undoBtn.TabIndex = 0;
			this.undoBtn.Text = "Undo";
			this.undoBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.undoBtn.TextOffset = -15;
			this.undoBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.undoBtn.Click += new System.EventHandler(this.undoBtn_Click);
			this.undoBtn.MouseEnter += new System.EventHandler(this.undoBtn_MouseEnter);
			this.undoBtn.MouseLeave += new System.EventHandler(this.undoBtn_MouseLeave);
			this.undoBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.undoBtn_MouseDown);
			// 
			// ToolsPanel
			// 
			this.toolTip.Active = false;
			this.Controls.Add(this.undoRedoPanel);
			this.Controls.Add(this.toolsPanelPane);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(204)));
			this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(179)))), ((int)(((byte)(221)))));
			this.Name = "ToolsPanel";
			this.Size = new System.Drawing.Size(232, 632);
			this.VisibleChanged += new System.EventHandler(this.ToolsPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.ToolsPanel_Load);
			this.toolsPanelPane.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bindingPanelBar)).EndInit();
			this.bindingPanelBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bindToEarsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindToLipsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindToEyeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bintToPointBtn)).EndInit();
			this.sliderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.coloursPanelBar)).EndInit();
			this.coloursPanelBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.resetBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.advancedBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paintingPanelBar)).EndInit();
			this.paintingPanelBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.eyeDropBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eraserBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.brushBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.effectsPanelBar)).EndInit();
			this.effectsPanelBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sparkelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.jitterBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grayScaleBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zebraBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sharpBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.blurBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			this.undoRedoPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.redoBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.undoBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
