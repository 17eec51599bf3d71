using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Bradanor.SA.Core
{
	/// <summary>
	/// Layer is null when the parameterless constructor is used, so handlers must check for it.
	/// </summary>
	public class LayerEventArgs : EventArgs
	{
		private Layer layer;

		public LayerEventArgs()
		{
			layer = null;
		}

		public LayerEventArgs(Layer layer)
		{
			this.layer = layer ;
		}

		public Layer Layer
		{
			get
			{
				return layer ;
			}
		}
    }
	
	/// <summary>
	/// Carries the layer's displacement together with its size before and after the change. With
	/// the parameterless constructor all of them are empty and Layer is null.
	/// </summary>
	public class LayerDisplayRectChangedEventArgs : EventArgs
	{
		private Layer layer;
		private SizeF	m_szOld;
		private SizeF	m_szNew;
		private	PointF	m_ptDiff = Point.Empty;

		public LayerDisplayRectChangedEventArgs()
		{
			layer = null;
			m_ptDiff = PointF.Empty;
			m_szNew	 = SizeF.Empty;
			m_szOld	 = SizeF.Empty;
		}

		public LayerDisplayRectChangedEventArgs(Layer layer, PointF dxdy, SizeF oldSize, SizeF newSize)
		{
			this.layer = layer ;
			m_ptDiff = dxdy;
			m_szNew	 = newSize;
			m_szOld	 = oldSize;
		}

		public Layer Layer
		{
			get
			{
				return layer ;
			}
		}

		public PointF Displacement
		{
			get
			{
				return m_ptDiff;
			}
		}

		public SizeF OldSize
		{
			get
			{
				return m_szOld;
			}
		}

		public SizeF NewSize
		{
			get
			{
				return m_szNew;
			}
		}
    }
    public enum BitBltFlags
	{
		SRCCOPY = 0x00CC0020,
	} ;

	/// <summary>
	/// Set cbSize to the marshalled size of this struct before the native call, because the callee
	/// uses it to check which layout it was given.
	/// </summary>
	[StructLayout(LayoutKind.Sequential), Serializable()]
	public struct DLLVERSIONINFO
	{	// dvi 
		public int cbSize; 
		public int dwMajorVersion; 
		public int dwMinorVersion; 
		public int dwBuildNumber; 
		public int dwPlatformID; 
	}

	/// <summary>
	/// Return true to continue the enumeration and false to stop it early.
	/// </summary>
	public delegate bool EnumProcPtr(IntPtr hwnd, IntPtr lParam);

	/// <summary>
	/// LeftEye through RightEar take the values 0 to 6. Undefined is 7, the first value after them,
	/// so a new feature must be inserted before it and Undefined renumbered.
	/// </summary>
	public enum FrontGroupItem
	{
		LeftEye=0,
		RightEye,
		Mouth,
		Had,
		Nose,
		LeftEar,
		RightEar,
		Undefined=7,
	}

	public interface IActionNotify
	{
		void ShowHint(string hint);
		void HideHint();
		void SwitchView(int viewId);
	}

	/// <summary>
	/// Conversions are provided in both directions, between layer coordinates and work-area
	/// coordinates, with overloads for integer and float rectangles, points and sizes.
	/// </summary>
	public interface ILayerOwner
	{
		Layer	LayerFromPoint(int x, int y);
		void	BringToFront(Layer layer);
		void	SendToBack(Layer layer);

		Layer	ActiveLayer {get; set;}
		bool	UndoRedoEnabled {get; set;}

		bool	HasActiveLayer {get;}
		bool	HasCapturedLayers{get;}
		bool	HasLayers {get;}

		Rectangle	LayerToWorkArea(Rectangle rect);
		RectangleF	LayerToWorkArea(RectangleF rect);

		Rectangle	WorkAreaToLayer(Rectangle rect);
		RectangleF	WorkAreaToLayer(RectangleF rect);

		Point		WorkAreaToLayer(Point pt);
		Point		LayerToWorkArea(Point pt);
		
		PointF		WorkAreaToLayer(PointF pt);
		PointF		LayerToWorkArea(PointF pt);

		Size		LayerToWorkArea(Size sz);
		SizeF		LayerToWorkArea(SizeF sz);

		Size		WorkAreaToLayer(Size sz);
		SizeF		WorkAreaToLayer(SizeF sz);
	}

	public interface IWizardPage
	{
		int OnWizardNext( IWizardSheet wizSheet );
		int OnWizardBack( IWizardSheet wizSheet );
		int OnWizardFinish( IWizardSheet wizSheet );
		void OnPageSetActive( IWizardSheet wizSheet );
	}
	/// <summary>
	/// Pages holds the pages as untyped objects, so each entry has to be cast to IWizardPage by the
	/// code that reads it.
	/// </summary>
	public interface IWizardSheet
	{
		int NextActivePage{ get;set; }
		ArrayList Pages{ get; }
	}
	public enum LoadLibraryExFlags
	{
		DONT_RESOLVE_DLL_REFERENCES = 0x00000001,
		LOAD_LIBRARY_AS_DATAFILE    = 0x00000002,
		LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008,
		LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,
	}

	/// <summary>
	/// Field order and int width must match the Win32 POINT layout for marshalling.
	/// </summary>
	[StructLayout(LayoutKind.Sequential), Serializable()]
	public struct POINT
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// Field order must match the Win32 RECT layout, so left, top, right, bottom must stay in this
	/// sequence.
	/// </summary>
	[StructLayout(LayoutKind.Sequential), Serializable()]
	public struct RECT
	{
		public int left;        // x position of upper-left corner
		public int top;        // y position of upper-left corner
		public int right;        // x position of lower-right corner
		public int bottom;        // y position of lower-right corner
	}

	/// <summary>
	/// RB_NONE means no border was hit and RB_MOVE means the whole rectangle is dragged; the other
	/// values name the edge or corner being resized.
	/// </summary>
	internal enum RESIZE_BORDER //: DWORD
	{
		RB_NONE = 0,
			RB_MOVE = 1,
			RB_TOP = 2,
			RB_RIGHT = 3,
			RB_BOTTOM = 4,
			RB_LEFT = 5,
			RB_TOPLEFT = 6,
			RB_TOPRIGHT = 7,
			RB_BOTTOMLEFT = 8,
			RB_BOTTOMRIGHT = 9
	} ;

	/// <summary>
	/// These are bit flags and can be combined with a bitwise OR, while SEM_DEFAULT (0) sets none
	/// of them.
	/// </summary>
	public enum SetErrorModeFlags
	{
		SEM_DEFAULT				= 0,
		SEM_FAILCRITICALERRORS  = 0x0001,
		SEM_NOGPFAULTERRORBOX   = 0x0002,
		SEM_NOALIGNMENTFAULTEXCEPT = 0x0004,
		SEM_NOOPENFILEERRORBOX  = 0x8000,
	}

	/// <summary>
	/// Had through Eye take the values 0 to 4, and Undefined is 5, the first value after them.
	/// </summary>
	public enum SideGroupItem
	{
		Had=0,
		Ear,
		NoseSide,
		Nostril,
		Eye,
		Undefined=5
	}

	/// <summary>
	/// There is no StructLayout attribute, but C# structs are laid out sequentially by default, so
	/// the field order must match the native TOOLINFO layout. Set cbSize to the marshalled size
	/// before passing it to a TTM_ message.
	/// </summary>
	public struct TOOLINFO
	{
		public int	cbSize; 
		public int uFlags; 
		public IntPtr hwnd; 
		public IntPtr uId; 
		public RECT rect; 
		public IntPtr hinst; 
		/// <summary>
		/// The text is marshalled as a pointer to a string, so the struct size depends on pointer
		/// width and not on the text length.
		/// </summary>
		[MarshalAs(UnmanagedType.LPTStr)]
		public string lpszText;
		public uint lParam; 
	}

	public enum ToolTipFlags
	{
		TTS_ALWAYSTIP = 1,		//Indicates that the ToolTip control appears when the cursor is on a tool, even if the ToolTip control's owner window is inactive. Without this style, the ToolTip appears only when the tool's owner window is active.
		TTS_NOPREFIX = 2,		//Prevents the system from stripping ampersand characters from a string or terminating a string at a tab character. Without this style, the system automatically strips ampersand characters and terminates a string at the first tab character. This allows an application to use the same string as both a menu item and as a ToolTip control.
		TTS_BALLOON = 0x40,		//Indicates that the ToolTip control has the appearance of a cartoon "balloon," with rounded corners and a stem pointing to the item.

		/// <summary>
		/// 0x80000000 does not fit in a signed int, so unchecked is needed to store it in this
		/// int-based enum; the bit pattern is kept and the value reads as negative.
		/// </summary>
		WS_POPUP = unchecked((int)0x80000000),

		TTF_SUBCLASS = 0x0010,	//Causes the ToolTip to subclass the tool's window. The ToolTip is forwarded any messages that relate to tooltip processing. The ToolTip also receives related messages, such as WM_WINDOWPOSCHANGING. If TTS_ALWAYSTIP is not specified, the ToolTip processes and removes mouse messages.
		TTF_TRANSPARENT=0x0100, //Causes messages to be relayed to the ToolTip from the tool's window. You must use the TTM_RELAYEVENT message to relay messages. If you specify TTF_SUBCLASS, you do not need to specify this flag.
		TTF_CENTERTIP=0x0002,	//Centers the ToolTip window below the tool specified in the lpTI parameter. If you do not specify this value, the ToolTip window appears under the cursor.
		TTF_LEFTTIP=0x0002,
		TTF_ABSOLUTE=0x0080,	//Positions the ToolTip window exactly where you specify in the TTM_TRACKPOSITION message. Tips are still nudged if they cannot fit entirely onscreen. If you do not specify this bit, the ToolTip window is placed relative to the position specified by TTM_TRACKPOSITION, according to its alignment flags.
		/// <summary>
		/// TTM_ message values are offsets from WM_USER (0x0400), for example 0x0400 + 50 for
		/// TTM_ADDTOOL.
		/// </summary>
		TTM_ADDTOOL = (0x0400 + 50),
		TTM_SETTIPBKCOLOR = 0x0400 + 19,
		TTM_SETTIPTEXTCOLOR = 0x0400 + 20,
		TTM_WINDOWFROMPOINT = (0x0400 + 21),
		ICC_WIN95_CLASSES   =  0x000000FF,
		SWP_NOSIZE = 0x0001, 
		SWP_NOMOVE = 0x0002, 
		SWP_NOACTIVATE = 0x0010, 
		TTF_TRACK = 0x0020,		//Indicates that the ToolTip is a track ToolTip; that is, it is always associated with a particular tool rather than being displayed when the cursor passes over any tool that lies under it. Because track ToolTips are not associated with tools, only the TTM_TRACKACTIVATE, TTM_TRACKPOSITION, and TTM_UPDATETIPTEXT messages can be used.
		TTM_TRACKACTIVATE	= (0x0400 + 17),  // wParam = TRUE/FALSE start end  lparam = LPTOOLINFO 
		TTM_TRACKPOSITION	= (0x0400 + 18),  // lParam = dwPos 
		TTM_SETMAXTIPWIDTH	= (0x0400 + 24),
	}

	public enum WindowMessageFlags
	{
		WM_PRINT = 0x0317,		//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windowreference/windowmessages/wm_print.asp
		WM_PRINTCLIENT = 0x0318,//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windowreference/windowmessages/wm_printclient.asp
		LVM_GETITEMSPACING = 4147, //http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/listviews/listviewreference/listviewmessages/lvm_getitemspacing.asp
		LVM_SCROLL = 4116,		//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/listviews/listviewreference/listviewstructures/lvscroll.asp
		WM_HSCROLL = 276, 
		WM_VSCROLL = 277,
		WM_PAINT = 0x000F,		//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowmessages/wm_paint.asp
		WM_ERASEBKGND = 0x0014,	//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowmessages/wm_erasebkgnd.asp
		WM_DRAWITEM = 0x002B,	//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowmessages/wm_drawitem.asp
		WM_CTLCOLORSCROLLBAR = 0x0137, //http://msdn.microsoft.com/library/default.asp?url=/library/en-us/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowmessages/wm_ctlcolorscrollbar.asp
		/// <summary>
		/// This is a negative value, so it can never equal a real window message number, which is
		/// never negative.
		/// </summary>
		WM_CUSTOMDRAWSCROLLBAR = -0x0fff,
	}

	/// <summary>
	/// These are bit flags that are combined into the lParam of WM_PRINT or WM_PRINTCLIENT.
	/// </summary>
	public enum WmPrintFlags
	{
		PRF_CHECKVISIBLE = 0x00000001,
		PRF_NONCLIENT = 0x00000002,
		PRF_CLIENT = 0x00000004,
		PRF_ERASEBKGND = 0x00000008,
		PRF_CHILDREN = 0x00000010,
		PRF_OWNED = 0x00000020
	}

}
