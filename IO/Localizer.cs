using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// This class provide access to xml resource.
	/// </summary>
	public class Localizer
	{
		#region Constructors and Destructors

		/// <summary>
		/// Construct new instance of the class
		/// </summary>
		/// <param name="xmlFileName">Full path to XML resource file.</param>
		public Localizer(string xmlFileName)
		{
			// External entities and DTDs are not resolved. A load failure is rethrown to the
			// caller.
			m_strDescription = string.Empty;
			try
			{
				m_xmlDocument = new XmlDocument();
				m_xmlDocument.XmlResolver = null;
				m_xmlDocument.Load(xmlFileName);
			}
			catch (Exception err)
			{
				throw err;
			}
		}

		#endregion
		#region Private members
		private XmlDocument m_xmlDocument;

		private string m_strDescription;
		#endregion
		#region Public methods
		/// <summary>
		/// Retrive font attributes
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <returns></returns>
		public Font GetFont(Object node)
		{
			// A missing attribute gives Tahoma 10, while an unparseable one falls back to the bold
			// font in the catch.
			Object attrFont = GetAttribute(node, XmlAttributes.Font);
			Font val = null;
			try
			{
				System.Drawing.FontConverter converter = new System.Drawing.FontConverter();
				val = (attrFont != null) ? (Font)converter.ConvertFromInvariantString(attrFont.ToString()) : new Font("Tahoma", 10);
			}
			catch
			{
				val = new Font("Microsoft San Serif", 12, FontStyle.Bold);
			}
			return val;
		}

		/// <summary>
		/// Retrive color attributes.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <param name="attr">XML attribute holding the colour as "R;G;B"</param>
		/// <returns></returns>
		public Color GetColor(Object node, Object attr)
		{
			Color val = Color.Empty;
			if (attr != null)
			{
				Object attrColor = GetAttribute(node, attr);
				string[] colorValues = null;
				try
				{
					if (attrColor != null)
					{
						colorValues = Regex.Split(attrColor.ToString(), ";");
						// Expects "R;G;B", e.g. "255;128;0". Any other count of parts leaves
						// Color.Empty, and bad numbers or values outside 0..255 are caught and
						// give Color.Empty too.
						if (colorValues.Length == 3)
						{
							val = Color.FromArgb(
								Convert.ToInt32(colorValues[0]),
								Convert.ToInt32(colorValues[1]),
								Convert.ToInt32(colorValues[2])
								);
						}
					}
				}
				catch
				{
					val = Color.Empty;
				}
			}

			return val;
		}

		/// <summary>
		/// Retrive image attributes.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <returns>Loaded Image object</returns>
		public Image GetImage(Object node)
		{
			return GetImage(node, XmlAttributes.NormalBitmap);
		}

		/// <summary>
		/// GetIcon
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public Icon GetIcon(Object node)
		{
			XmlAttributes attr;
			Object attrImagesLoc, attrImagesId;
			string strExeDir, strImagesDir;

			attr = XmlAttributes.NormalBitmap;
			attrImagesLoc = GetAttribute(XmlNodes.Images, XmlAttributes.Location);
			attrImagesId = GetAttribute(node, attr);

			strExeDir = Path.GetDirectoryName(Application.ExecutablePath);

			// The path is built as executable directory + Location + attribute value, concatenated
			// with no separator between Location and the file name, so Location must end with its
			// own separator.
			if (strExeDir.EndsWith(@"\"))
				strExeDir = strExeDir.Substring(0, strExeDir.Length - 1);
			strImagesDir = strExeDir + @"\";

			if (attrImagesLoc == null || attrImagesId == null || !File.Exists(strImagesDir + attrImagesLoc.ToString() + attrImagesId.ToString()))
			{
				return null;
			}

			try
			{
				Icon val = new Icon((strImagesDir + attrImagesLoc.ToString() + attrImagesId.ToString()).Replace('\\', Path.DirectorySeparatorChar));
				return val;
			}
			catch (Exception err)
			{
				System.Console.WriteLine(err.Message);
				return null;
			}
		}
        
        public Image GetImage(Object node, Object attr)
		{
			if (attr != null)
			{
				Object attrImagesLoc = GetAttribute(XmlNodes.Images, XmlAttributes.Location);
				Object attrImagesId = GetAttribute(node, attr);

				string strExeDir = Path.GetDirectoryName(Application.ExecutablePath);
				if (strExeDir.EndsWith(@"\"))
					strExeDir = strExeDir.Substring(0, strExeDir.Length - 1);
				string strImagesDir = strExeDir + @"\";

				if (attrImagesLoc == null || attrImagesId == null || !File.Exists(strImagesDir + attrImagesLoc.ToString() + attrImagesId.ToString()))
				{
					// Shows a dialog on each missing image and reads the caption from the static
					// Instance, which must be set by then.
					MessageBox.Show("Image " + attr.ToString() + " for node " + node.ToString() + " does not found!", Instance.GetString(XmlNodes.ApplicationName), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}

				try
				{
					// Image.FromFile keeps the file locked until the image is disposed.
					Image img = Image.FromFile((strImagesDir + attrImagesLoc.ToString() + attrImagesId.ToString()).Replace('\\', Path.DirectorySeparatorChar));
					return img;
				}
				catch (Exception err)
				{
					System.Console.WriteLine(err.Message);
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Retrive string attribute.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <returns>String value of XmlAttributes.Caption attribute</returns>
		public string GetString(Object node)
		{
			Object attr = GetAttribute(node, XmlAttributes.Caption);
			if (attr != null)
			{
				return attr.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Retrive ToolTip attribute.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <returns>String value of XmlAttributes.CaptionHint attribute</returns>
		public string GetHint(Object node)
		{
			Object attr = GetAttribute(node, XmlAttributes.CaptionHint);
			if (attr != null)
			{
				return attr.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Get an attribute from an XML file.
		/// Usefull in Win-CE device configurations ( without Registry );
		/// </summary>
		/// <param name="xmlFile"></param>
		/// <param name="node"></param>
		/// <param name="attr"></param>
		/// <returns></returns>
		public static Object GetAttributeFromXmlFile(string xmlFile, Object node, Object attr)
		{
			if (!File.Exists(xmlFile))
				return null;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlFile);
			XmlNodeList nodes = doc.GetElementsByTagName(node.ToString());
			if (nodes.Count == 0)
				return null;

			// Only the first element with that tag name is searched.
			foreach (XmlAttribute at in nodes[0].Attributes)
			{
				if (at.Name == attr.ToString())
					return at.Value;
			}
			return null;

		}
		#region Event DescriptionChanged

		public delegate void DescriptionChangedHandler(object sender, EventArgs e);
		private DescriptionChangedHandler DescriptionChangedHandlers;
		public event DescriptionChangedHandler DescriptionChanged
		{
			// Adding and removing handlers is locked on the instance so concurrent subscribers do
			// not lose updates.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				DescriptionChangedHandlers += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				DescriptionChangedHandlers -= value;
			}
		}
		protected virtual void OnDescriptionChanged(EventArgs e)
		{
			if (DescriptionChangedHandlers != null)
				// Invokes the delegates.
				DescriptionChangedHandlers(this, e);
		}

		#endregion

		/// <summary>
		/// Retrive array of 'attr' value of XML attributes of all 'node' elements
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <param name="attr">XML attribute name (see XmlAttributes enumeration)</param>
		/// <returns></returns>
		public object[] GetSequentialAttributes(Object node, Object attr)
		{
			if (m_xmlDocument == null)
				return null;
			try
			{
				System.Xml.XmlNodeList nodes = m_xmlDocument.GetElementsByTagName(node.ToString());
				if (nodes.Count == 0)
					return null;
				System.Collections.ArrayList	list = new ArrayList();
				for (int index = 0; index < nodes.Count; index ++)
				{
					foreach (System.Xml.XmlAttribute at in nodes[index].Attributes)
					{
						if (at.Name == attr.ToString())
							list.Add(at.Value);										
					}
				}
				// Elements without the attribute are skipped, so the array can be shorter than the
				// element count. Returns null when no element matches.
				return list.ToArray();
			}
			catch
			{
				return null;
			}
			
		}

		/// <summary>
		/// Retrive 'attr' value of XML attribute of 'node' element.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <param name="attr">XML attribute name (see XmlAttributes enumeration)</param>
		/// <returns></returns>
		public Object GetAttribute(Object node, Object attr)
		{
			// Pumps the message queue on every lookup, so UI events can run during any call that
			// reads attributes.
			Application.DoEvents();
			if (m_xmlDocument == null)
				return null;
			try
			{
				XmlNodeList nodes = m_xmlDocument.GetElementsByTagName(node.ToString());
				if (nodes.Count == 0)
					return null;
				foreach (XmlAttribute at in nodes[0].Attributes)
				{
					if (at.Name == attr.ToString())
						return at.Value;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Retrive 'attr' value of XML attribute of 'node' element.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		public string this[object node]
		{
			get
			{
				// Checks the static Instance rather than this object; while Instance is unset
				// every lookup returns an empty string.
				if (node == null || instance == null)
					return string.Empty;
				return this.GetString(node);
			}
		}

		/// <summary>
		/// Retrive 'attr' value of XML attribute of 'node' element.
		/// </summary>
		/// <param name="node">XML node name (see XmlNodes enumeration)</param>
		/// <param name="attr">XML attribute name (see XmlAttributes enumeration)</param>
		public Object this[object node, object attr]
		{
			get
			{
				if (node == null || attr == null)
					return null;
				return this.GetAttribute(node, attr);
			}
		}


		private static Localizer instance;

		public static Localizer Instance
		{
			get
			{
				return instance;
			}
			set
			{
				instance = value;
			}
		}

		/// <summary>
		/// Property to store any generic description
		/// Triggers the event DescriptionChanged
		/// </summary>
		public string Description
		{
			get
			{
				return m_strDescription;
			}
			set
			{
				// The event fires only when the value actually changes.
				if (m_strDescription != value)
				{
					m_strDescription = value;
					this.OnDescriptionChanged(new EventArgs());
				}
			}
		}

		#endregion
	}
}
