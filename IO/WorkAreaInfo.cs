/*
 * Holds one session's work area (view offset and zoom, background colour, eye, lip and ear
 * reference positions, layers, snapshots, views and hair style) and reads or writes it as a
 * project file. SaveProject102 writes a title, version 102, a length-prefixed preview image and a
 * length-prefixed BinaryFormatter payload. LoadProject102 checks the version, skips the image,
 * deserializes the payload through the protected constructor and copies the result in with Load.
 * LoadProject100 reads the older fixed-field layout followed by layers. The Flags value, pushed
 * down to every layer, decides in GetObjectData whether the preview image or the snapshots are
 * written, and progress is reported through SerializeHook.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using System.Drawing.Imaging;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Summary description for WorkAreaInfo.
	/// </summary>
	[Serializable()]
	[XmlRoot("WorkAreaInfo", Namespace="", IsNullable=false)]
	public class WorkAreaInfo : IDisposable, ISerializable, ICloneable
	{
		#region DATA MEMBERS

		/// <summary>
		/// Title written as raw characters ahead of the version number; with the default UTF-8
		/// encoding of BinaryWriter these six characters take six bytes.
		/// </summary>
		private const string HM_FILE_PRJ_TITLE		= "HMPRJ\0";
		private const int	 HM_FILE_PRJ_VERSION100	= 100;
		private const int	 HM_FILE_PRJ_VERSION102	= 102;

		/// <summary>
		/// Value the constructor gives m_nVersion, which is stored under the Version key.
		/// </summary>
		private const int	 WORKAREA_INFO_VERSION	= 102;

		/// <summary>
		/// Fixed part of the progress maximum in GetObjectData; the layer and snapshot counts are
		/// added to it.
		/// </summary>
		private const int	 STATIC_MEMBER_COUNT	= 19;
		/// <summary>
		/// Not part of the stored data, and the constructor does not set it, so a deserialized
		/// instance starts in Snapshot mode, the enum's zero value.
		/// </summary>
		[field: NonSerialized]
		private SerializationFlags m_eFlags;

		/// <summary>
		/// GetObjectData does not write this field, so a deserialized instance holds the empty
		/// string set by the constructor.
		/// </summary>
		[field: NonSerialized]
		public string m_strFileName;
		public int m_nVersion;

		public int m_nXOffset;
		public int m_nYOffset;
		public double m_dZoom;
		public Color m_rgbBackground;

		/// <summary>
		/// Horizontal positions of the left and right eye and their common height; the lip fields
		/// below follow the same pattern.
		/// </summary>
		public float m_nXLEyes;
		public float m_nXREyes;
		public float m_nYEyes;
		
		public float m_nXLLips;
		public float m_nXRLips;
		public float m_nYLips;

		public PointF m_ptLEar;
		public PointF m_ptREar;

		/// <summary>
		/// Holds LayerInfo items; Dispose, Clone and the Flags setter cast every element to
		/// LayerInfo.
		/// </summary>
		public ArrayList m_arrLayInfos;
		/// <summary>
		/// Holds WorkAreaInfo snapshots, each a full work area with its own layers.
		/// </summary>
		public ArrayList m_arrSnapShots;
		public Hashtable m_arrViews;

		public string m_strHairStyle;
		public Image m_previewImage;

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// Default geometry is symmetric about x = 0: eyes at x ±50 and y 0, lips at x ±50 and y
		/// 50, ears at x ±100 and y 0, with zoom 1.0 and a white background. The collections start
		/// empty, so later Add calls and loops need no null checks.
		/// </summary>
		public WorkAreaInfo()
		{
			m_nXOffset = 0;
			m_nYOffset = 0;
			m_dZoom = 1.0;
			m_rgbBackground = Color.White;

			m_nXLEyes =-50.0f;
			m_nXREyes = 50.0f;
			m_nYEyes  = 0.0f;

			m_ptLEar.X = -100.0f;
			m_ptREar.X = 100.0f;
			m_ptLEar.Y = 0.0f;
			m_ptREar.Y = 0.0f;

			m_nXLLips =-50.0f;
			m_nXRLips = 50.0f;
			m_nYLips  = 50.0f;

			m_nVersion = WORKAREA_INFO_VERSION;
			m_strFileName = string.Empty;
			m_previewImage = null;
			m_arrLayInfos = new ArrayList();
			m_arrSnapShots = new ArrayList();
			m_arrViews = new Hashtable();

			m_strHairStyle = string.Empty;
		
		}

		#endregion //CONSTRUCTOR

		#region IDispose

		/// <summary>
		/// Disposes each layer and each snapshot, and each snapshot in turn disposes its own layers
		/// and snapshots; the lists themselves stay in place.
		/// </summary>
		public void Dispose()
		{
			if( m_arrLayInfos != null )
			{
				foreach( LayerInfo li in m_arrLayInfos )
				{
					li.Dispose();
				}
			}
			
			if( m_arrSnapShots != null )
			{
				foreach( WorkAreaInfo snapShot in m_arrSnapShots )
				{
					snapShot.Dispose();
				}
			}

		}

		#endregion

		#region METHODS

		/// <summary>
		/// Returns the live list, so changes by the caller affect this work area.
		/// </summary>
		public ArrayList GetSnapShots()
		{
			return m_arrSnapShots;
		}
		
		public void AddSnapShot( WorkAreaInfo snapShot )
		{
			m_arrSnapShots.Add( snapShot );
		}

		/// <summary>
		/// Reads the older layout: after the version check a length-prefixed block is skipped, then
		/// offsets, zoom, a Win32 colour and six integer eye and lip positions, then layers until
		/// one fails to load. Ear positions are not in this layout and keep their constructor
		/// defaults. Any exception is written to the console and yields false.
		/// </summary>
		public bool LoadProject100( string strFileName )
		{
			if( ! File.Exists( strFileName ) )
				return false;

			m_strFileName = strFileName;

			FileStream fs = new FileStream( strFileName, FileMode.Open, FileAccess.Read );
			

			try
			{
				BinaryReader br  = new BinaryReader( fs );
				// Only a file reported as OldVersion is read here; NewVersion files go through
				// LoadProject102.
				VersionInfo vInfo = ProjectPreviewInfo.GetVersionInfo(fs, false); 
				if (vInfo != VersionInfo.OldVersion)
				{
					fs.Close();
					return false;
				}

				// Length of the block that follows; it is skipped only when the stream can seek,
				// otherwise reading continues at the block's start.
				int skipSize = br.ReadInt32();
				if( fs.CanSeek )
					fs.Seek( skipSize, SeekOrigin.Current ); 

				m_nXOffset = br.ReadInt32();
				m_nYOffset = br.ReadInt32();
				m_dZoom = br.ReadDouble();
				// FromWin32 reads the integer as a COLORREF, with red in the lowest byte.
				m_rgbBackground = ColorTranslator.FromWin32( br.ReadInt32() );

				m_nXLEyes =br.ReadInt32();
				m_nXREyes =br.ReadInt32();
				m_nYEyes  =br.ReadInt32();

				m_nXLLips =br.ReadInt32();
				m_nXRLips =br.ReadInt32();
				m_nYLips  =br.ReadInt32();


	
				// The end of the layer list is found when OldLoadFromProjectFile returns false;
				// that last LayerInfo is disposed rather than added.
				while( true )
				{
					LayerInfo li = new LayerInfo();
					if( li.OldLoadFromProjectFile( fs ) == false )
					{
						li.Dispose();
						break;
					}

					m_arrLayInfos.Add( li );
				}

	            fs.Close();
				return true;
			}
			catch( Exception e )
			{
				Console.WriteLine( e.Message );
				fs.Close();
				return false;
			}
		}
		
		/// <summary>
		/// This function serialize and save the whole project 
		/// </summary>
		/// <param name="strFileName">Name of the file used to store the data</param>
		/// <returns>true if the project was saved</returns>
		public bool SaveProject102( string strFileName )
		{
			try
			{
				// The existing file is deleted first because the stream is opened with CreateNew,
				// which fails if the file exists.
				if( File.Exists( strFileName ) )
					File.Delete( strFileName );

				FileStream fs = new FileStream( strFileName, FileMode.CreateNew, FileAccess.Write );
				
				BinaryWriter bw  = new BinaryWriter( fs );
				bw.Write( HM_FILE_PRJ_TITLE.ToCharArray() );
				bw.Write( HM_FILE_PRJ_VERSION102 );

				// The preview image goes ahead of the payload with its length in front, so a
				// reader can skip it without deserializing anything.
				byte[] imageData = HMFilePart.ConvertImageToByteArray( m_previewImage );
				bw.Write( imageData.Length );
				bw.Write( imageData );			


				MemoryStream ms = new MemoryStream();
				BinaryFormatter formatter = new BinaryFormatter();
				// WorkArea flags, which the setter also applies to every layer, make GetObjectData
				// leave out the preview image already written above and include the snapshots.
				Flags = SerializationFlags.WorkArea;				
				formatter.Serialize( ms, this );

				// The payload length comes first so LoadProject102 can read exactly that many
				// bytes.
				bw.Write((int) ms.Length );
				bw.Write( ms.ToArray() );

				ms.Close();
				fs.Close();
				return true;
			}
			catch( Exception e )
			{
				Console.WriteLine( e.Message );
				return false;
			}
		}

		/// <summary>
		/// Reverses SaveProject102. After the version check it skips the preview image by its
		/// length, reads the payload by its length and deserializes it into a separate instance,
		/// whose fields Load then copies into this one. Returns false when the file is missing, the
		/// version is not NewVersion or any step throws.
		/// </summary>
		public bool LoadProject102( string strFileName )
		{
			if( ! File.Exists( strFileName ) )
				return false;

			m_strFileName = strFileName;

			FileStream fs = new FileStream( strFileName, FileMode.Open, FileAccess.Read );
			
				
			try
			{
				BinaryReader br  = new BinaryReader( fs );

				VersionInfo vInfo = ProjectPreviewInfo.GetVersionInfo(fs, false); 
				if (vInfo != VersionInfo.NewVersion)
				{
					fs.Close();
					return false;
				}

				int skipSize = br.ReadInt32();
				if( fs.CanSeek )
					fs.Seek( skipSize, SeekOrigin.Current ); 

				skipSize = br.ReadInt32();
				byte[] arrData = br.ReadBytes( skipSize );

				MemoryStream ms = new MemoryStream( arrData );
				BinaryFormatter formatter = new BinaryFormatter();

				// Surrogates take over deserialization of ViewInfo, KeyPoints and Comparer objects
				// inside the payload; the binder resolves the type names stored in it.
				SurrogateSelector ss = new SurrogateSelector();
				ss.AddSurrogate( typeof(ViewInfo), 
					             new StreamingContext(StreamingContextStates.All), 
					             new ViewInfoSurrogate() );

                ss.AddSurrogate( typeof(KeyPoints), 
					             new StreamingContext(StreamingContextStates.All), 
					             new KeyPointsSurrogate() );
                
				ss.AddSurrogate( typeof(System.Collections.Comparer), 
					             new StreamingContext(StreamingContextStates.All), 
					             new SurrogateComparer() );

				formatter.SurrogateSelector = ss;
				formatter.Binder = new VersioningBinder();

				// Runs the protected deserialization constructor, which also rebuilds the layers,
				// snapshots and views.
				WorkAreaInfo newWorkAreaInfo = (WorkAreaInfo)formatter.Deserialize( ms );
				fs.Close();

				Load( newWorkAreaInfo );
				return true;
			}
			catch( Exception e )
			{
				Console.WriteLine( e.Message );
				fs.Close();
				return false;
			}

		}

		/// <summary>
		/// Copies every stored field from the given instance by reference, so the lists, views and
		/// preview image are then shared with it. When the argument is null it changes nothing and
		/// returns false.
		/// </summary>
		public bool Load( WorkAreaInfo workAreaInfo )
		{
			if( workAreaInfo != null )
			{
				this.m_arrLayInfos = workAreaInfo.m_arrLayInfos;
				this.m_arrSnapShots = workAreaInfo.m_arrSnapShots;
				this.m_arrViews = workAreaInfo.m_arrViews;
				this.m_dZoom = workAreaInfo.m_dZoom;
				this.m_nVersion = workAreaInfo.m_nVersion;
				this.m_nXLEyes = workAreaInfo.m_nXLEyes;
				this.m_nXLLips = workAreaInfo.m_nXLLips;
				this.m_nXOffset = workAreaInfo.m_nXOffset;
				this.m_nXREyes = workAreaInfo.m_nXREyes;
				this.m_ptLEar = workAreaInfo.m_ptLEar;
				this.m_ptREar = workAreaInfo.m_ptREar;
				this.m_nXRLips = workAreaInfo.m_nXRLips;
				this.m_nYEyes = workAreaInfo.m_nYEyes;
				this.m_nYLips = workAreaInfo.m_nYLips;
				this.m_nYOffset = workAreaInfo.m_nYOffset;
				this.m_previewImage = workAreaInfo.m_previewImage;
				this.m_rgbBackground = workAreaInfo.m_rgbBackground;
				this.m_strFileName = workAreaInfo.m_strFileName;
				this.m_strHairStyle = workAreaInfo.m_strHairStyle;
				
				return true;
			}

			return false;
		}

		#endregion

		#region Properties

		[System.ComponentModel.DefaultValueAttribute(SerializationFlags.Snapshot)]
		public SerializationFlags Flags
		{
			get 
			{
				return m_eFlags; 
			}
			set
			{
				// Setting the same value again does nothing; a new value is pushed to each layer
				// before it is stored, so the layers serialize under the same mode.
				if( m_eFlags != value )
				{
					// set flags for layers too.
					foreach (LayerInfo li in m_arrLayInfos) 
					{
						li.Flags = value;
					}
					m_eFlags = value;
				}
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Callback function to get progress notification.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void observer_Progress(object sender, System.Management.ProgressEventArgs e)
		{
			// Forwards management progress as SerializeHook arguments, narrowing the bounds to
			// int.
			OnSerializeHookEvent(new SerializeProgressEventArgs((int) e.UpperBound, (int)e.Current));
		}

		/// <summary>
		/// Writes Version first and the preview image only in Snapshot mode, then the view and face
		/// fields, one entry per layer named Layer0, Layer1 and so on, the snapshots outside
		/// Snapshot mode, and finally the views and hair style. Progress uses maximum = 19 + layers
		/// + snapshots; with 2 layers and 1 snapshot that is 22, the layer steps report 19 and 20
		/// and the snapshot step 21.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			int layerCount  = (m_arrLayInfos == null)?0:m_arrLayInfos.Count;
			int snapShotCount= (m_arrSnapShots == null)?0:m_arrSnapShots.Count;
			int maximum = STATIC_MEMBER_COUNT + layerCount + snapShotCount;
			info.AddValue( "Version",  m_nVersion );

			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 1));

			if( Flags == SerializationFlags.Snapshot )
			{
				OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 3));
				info.AddValue("PreviewImage",  m_previewImage, typeof(Image) );
			}

			info.AddValue( "Zoom", m_dZoom );
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 3));

			info.AddValue( "XOffset", m_nXOffset);
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 4));

			info.AddValue( "YOffset", m_nYOffset);
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 5));

			info.AddValue( "XLEyes", m_nXLEyes);
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 6));

			info.AddValue( "XREyes", m_nXREyes );
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 8));

			info.AddValue( "XLLips", m_nXLLips );
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 10));

			info.AddValue( "XRLips", m_nXRLips );
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 12));
			
			info.AddValue( "YEyes", m_nYEyes ); 
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 14));


			info.AddValue( "YLips", m_nYLips ); 
			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 16));

			info.AddValue( "LEar",  m_ptLEar ); 
			info.AddValue( "REar",  m_ptREar ); 
			info.AddValue( "BackgroundColor",  m_rgbBackground ); 


			OnSerializeHookEvent(new SerializeProgressEventArgs(maximum, 18));


			// Layer keys must run without gaps from Layer0, because the constructor stops reading
			// at the first missing index.
			for( int i = 0; i  < m_arrLayInfos.Count; i ++ )
			{
				info.AddValue( "Layer" + i.ToString(),  m_arrLayInfos[i] );
				SerializeProgressEventArgs serializeArgs = new SerializeProgressEventArgs(maximum, maximum + i - layerCount - snapShotCount);
				OnSerializeHookEvent(serializeArgs);
			}
	        
			//save snapshots only when not serializing a snapshot

		if( m_arrSnapShots != null && Flags != SerializationFlags.Snapshot )
		{
				// A handler that sets Cancel ends the loop early, so only the snapshots written so
				// far, from Snapshot0 upward, reach the stream.
				for( int i = 0; i < m_arrSnapShots.Count; i ++ )
				{
					info.AddValue( "Snapshot" + i.ToString(), m_arrSnapShots[i]  );
				
					if( !CheckDSerialHookProgress(maximum, maximum + i - snapShotCount ) )
						break;
				}
		}

			info.AddValue( "Views",  m_arrViews, typeof(System.Collections.Hashtable));
			info.AddValue( "HairStyle",  m_strHairStyle );
		}
		
		/// <summary>
		/// Calls the default constructor first so the lists exist and fields that are not stored
		/// keep their defaults, then reads each key written by GetObjectData. PreviewImage is
		/// looked up first because it is present only in Snapshot mode, and layers and snapshots
		/// are read by rising index until a key is missing.
		/// </summary>
		protected WorkAreaInfo( SerializationInfo info, StreamingContext context ) : this()
		{
			m_nVersion = info.GetInt32( "Version" );
			if( FindValueFromInfo( info, "PreviewImage" ) )
				m_previewImage = (Image)info.GetValue( "PreviewImage", typeof(Image) );
			m_dZoom = info.GetDouble( "Zoom" );
			m_nXOffset = info.GetInt32( "XOffset" );
			m_nYOffset = info.GetInt32( "YOffset" );
			m_nXLEyes = info.GetSingle( "XLEyes" );
			m_nXREyes = info.GetSingle( "XREyes" );
			m_nXLLips = info.GetSingle( "XLLips" );
			m_nXRLips = info.GetSingle( "XRLips" );
			m_nYEyes = info.GetSingle( "YEyes" );
			m_nYLips = info.GetSingle( "YLips" );
			m_ptLEar = (PointF)info.GetValue( "LEar", typeof(PointF) );
			m_ptREar = (PointF)info.GetValue( "REar", typeof(PointF) );
			m_rgbBackground = (Color)info.GetValue( "BackgroundColor", typeof(Color) );
			for( int i = 0; FindValueFromInfo( info, "Layer" + i.ToString() ); i ++ )
				m_arrLayInfos.Add( info.GetValue( "Layer" + i.ToString(), typeof(LayerInfo) ) );
			for( int i = 0; FindValueFromInfo( info, "Snapshot" + i.ToString() ); i ++ )
				m_arrSnapShots.Add( info.GetValue( "Snapshot" + i.ToString(), typeof(WorkAreaInfo) ) );
			m_arrViews = (Hashtable)info.GetValue( "Views", typeof(Hashtable) );
			m_strHairStyle = info.GetString( "HairStyle" );
		}

		/// <summary>
		/// Raises SerializeHook and returns false when a handler set Cancel on the arguments.
		/// </summary>
		protected bool CheckDSerialHookProgress(int max, int current)
		{
			SerializeProgressEventArgs serializeArgs = new SerializeProgressEventArgs(max, current);
			OnSerializeHookEvent(serializeArgs);
			return !serializeArgs.Cancel;
			
		}
            /// <summary>
            /// Scans the entries by name because GetValue throws when a key is absent; each call is
            /// linear in the number of entries.
            /// </summary>
            protected bool FindValueFromInfo( SerializationInfo info, string valueName )
		    {
				 SerializationInfoEnumerator sEnumer = info.GetEnumerator(); 
	             while( sEnumer.MoveNext() )
			     {
						if( sEnumer.Name == valueName )
							return true;
		     }
				return false;
			}

	    
		/// <summary>
		/// deallocate snapshots after LOAD_SNAPSHOTS
		/// </summary>
		public void ClearSnapShots()
		{
			// Removes and disposes the first snapshot until the list is empty; the list object
			// itself is kept.
			while (m_arrSnapShots.Count > 0)
			{
				WorkAreaInfo workArea = m_arrSnapShots[0] as WorkAreaInfo;
				m_arrSnapShots.Remove(workArea);
				workArea.Dispose();
				workArea = null;
			}
		}

		/// <summary>
		/// Takes the caller's list itself as the snapshot list, not a copy.
		/// </summary>
		public void LoadSnapShots(ArrayList snapShots )
		{
			m_arrSnapShots = snapShots;
		}

		public delegate void SerializeHookHandler(object sender,SerializeProgressEventArgs args);
		public event SerializeHookHandler SerializeHook;
		
		/// <summary>
		/// Raises SerializeHook only when a handler is attached; because the method is virtual, a
		/// subclass can intercept every progress step.
		/// </summary>
		public virtual void OnSerializeHookEvent(SerializeProgressEventArgs args)
		{
			if (SerializeHook != null)
                SerializeHook( this, args );
		}

		/// <summary>
		/// Builds a new instance with each layer cloned. Snapshots are cloned only when
		/// withSnapshots is true, each through Clone(), so their own snapshots are dropped;
		/// otherwise the copy keeps the empty list from its constructor. The views table is a
		/// shallow Hashtable copy and the preview image a new Image. Flags and event handlers are
		/// not carried over.
		/// </summary>
		public object Clone(bool withSnapshots)
		{
			WorkAreaInfo workArea = new WorkAreaInfo();
            ArrayList arrLayInfos = new ArrayList();
			foreach (LayerInfo layer in m_arrLayInfos)
			{
				arrLayInfos.Add(layer.Clone());
			}
			workArea.m_arrLayInfos = arrLayInfos;

			if (withSnapshots)
			{
				ArrayList arrSnapShots = new ArrayList();
				foreach (WorkAreaInfo workAreaSnap in m_arrSnapShots)
				{
					arrSnapShots.Add(workAreaSnap.Clone());
				}
				workArea.m_arrSnapShots = arrSnapShots;		
			}

            workArea.m_dZoom = m_dZoom;
            workArea.m_nVersion = m_nVersion;
            workArea.m_nXLEyes = m_nXLEyes;
            workArea.m_nXLLips = m_nXLLips;
            workArea.m_nXOffset = m_nXOffset;
            workArea.m_nXREyes = m_nXREyes;
            workArea.m_nXRLips = m_nXRLips;
            workArea.m_nYEyes = m_nYEyes;
            workArea.m_nYLips = m_nYLips;
            workArea.m_nYOffset = m_nYOffset;
            workArea.m_ptLEar = m_ptLEar;
            workArea.m_ptREar = m_ptREar;
			workArea.m_previewImage = (m_previewImage == null) ? null : m_previewImage.Clone() as Image;
            workArea.m_rgbBackground = m_rgbBackground;
            // String Clone returns the same immutable instance.
            workArea.m_strFileName = m_strFileName.Clone() as string;
			
            workArea.m_arrViews = m_arrViews.Clone() as Hashtable;
			workArea.m_strHairStyle = m_strHairStyle.Clone() as string;

			return workArea;
		}

		public object Clone()
		{
			return Clone(false);
		}


		#endregion
	}//WorkAreaInfo


	/// <summary>
	/// Summary description for SerializeProgressEventArgs.
	/// </summary>
	public class SerializeProgressEventArgs
	{
		/// <summary>
		/// A handler sets this to ask for serialization to stop; it is read only by
		/// CheckDSerialHookProgress, after the event is raised.
		/// </summary>
		private bool m_bCancel;

		public readonly int CurrentProgress;
		public readonly int Maximum;

		public SerializeProgressEventArgs(int maximum, int current)
		{
			CurrentProgress = current;
			Maximum = maximum;
			Cancel = false;
		}

		public bool Cancel 
		{
			get
			{
				return m_bCancel;
			}
			set
			{
				m_bCancel = value;
			}
		}

	}

}
