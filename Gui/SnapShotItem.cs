/*
 * Shows a thumbnail of a WorkAreaInfo while keeping the full object in a hidden binary file next
 * to the executable, so the control itself holds only the preview image and the file name.
 * Building the item with a WorkAreaInfo sets the preview and writes the file. The WorkAreaInfo
 * accessor and a left click read it back, and the click passes the result to the parent SnapShot.
 * Entering and leaving toggle a blue hover frame, hovering asks for a big preview, and leaving or
 * clicking hides it. Disposing deletes the file.
 */
#region Using directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Bradanor.SA.IO;
using Bradanor.SA.Core;

#endregion

namespace Bradanor.SA.Gui
{

    public class SnapShotItem : PictureBox
    {
        #region Fields...

        /// <summary>
        /// Set by Serialize before the file is opened and empty for items built without a
        /// WorkAreaInfo. File.Exists is false for an empty path, so Deserialize then returns null.
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// Only Normal and Active are assigned in this class, and only Active changes painting.
        /// </summary>
        private ItemState m_eState;

        #endregion

        #region Constructor...

        /// <summary>
        /// Shared by both constructors, so every item starts with no file and the Normal state.
        /// </summary>
        protected void Initialize()
        {
            this.ResizeRedraw = true;
            this.Cursor = Cursors.Hand;
            this.BackColor = Color.White;
            this.SizeMode = PictureBoxSizeMode.CenterImage;			
            
            m_strFileName = string.Empty;
            m_eState = ItemState.Normal;
        }

        public SnapShotItem()
            : base()
        {
            this.Initialize();        
        }

        public SnapShotItem(WorkAreaInfo wrkAreaInfo)
            : base()
        {
            this.Initialize();

            // A null argument leaves the item with no image and no file, so its WorkAreaInfo
            // accessor returns null.
            if (wrkAreaInfo != null)
            {
                this.Image = wrkAreaInfo.m_previewImage;
                this.Serialize(wrkAreaInfo);
            }
        }

        #endregion

        #region Acessors...

        public WorkAreaInfo WorkAreaInfo
        {
            // Each read opens the file again and returns a new object. The result is null if the
            // file is missing or cannot be read.
            get { return this.Deserialize(); }
        }

        #endregion

        #region ( De-)Serialization....
        protected WorkAreaInfo Deserialize()
        {
            WorkAreaInfo result = new WorkAreaInfo();
            IFormatter formatter = new BinaryFormatter();

            // On this path the instance created above is discarded.
            if (!File.Exists(m_strFileName))
                return null;

            Stream stream = null;
            try
            {
                stream = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                result = ((WorkAreaInfo)formatter.Deserialize(stream));
            }
            catch (Exception e)
            {
                  // The error is shown and then swallowed, so callers see only a null result.
                  MessageShower.ShowError(e.Message);
                return null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Flush();
                    stream.Close();
                }
            }
            return result;
        }

        protected void Serialize(WorkAreaInfo wrkAreaInfo)
        {
            Stream stream = null;
            try
            {
                IFormatter formatter = new BinaryFormatter();               
                // Create binary serialized file...
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                // Trims a trailing separator so the join below has exactly one. For example, "C:\"
                // becomes "C:", which yields "C:\<ticks>.snp".
                if (path.EndsWith("\\"))        // Sometimes exe is located in root of a drive
                    path = path.Substring(0, path.Length - 1);
                m_strFileName = path + "\\" + DateTime.Now.Ticks.ToString() + ".snp";
                stream = new FileStream(m_strFileName, FileMode.Create, FileAccess.Write, FileShare.None);

                // Temporarily disable image-serialization (because of tempfile)

                SerializationFlags oldFlags = wrkAreaInfo.Flags;
                // The stored copy is written with no serialization flags, and the caller's flags
                // are put back right after the write.
                wrkAreaInfo.Flags = SerializationFlags.None;

                formatter.Serialize(stream, wrkAreaInfo);

                wrkAreaInfo.Flags = oldFlags;
            }
            catch (ArgumentNullException argEx)
            {
                // Each failure is shown in a message box and swallowed, so the constructor still
                // completes, possibly without a usable file.
                MessageBox.Show(this, argEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (SerializationException sEx)
            {
                MessageBox.Show(this, sEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException ioEx)
            {
                MessageBox.Show(this, ioEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Flush();
                    stream.Close();
                    // The file is marked hidden only when the stream was actually opened.
                    File.SetAttributes(m_strFileName, FileAttributes.Hidden);
                }
            }
        }
        #endregion

        #region Methods...

        /// <summary>
        /// The file is deleted only on explicit disposal, not when called from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Delete tempfile when disposed
            if (disposing)
                if (File.Exists(m_strFileName))
                    File.Delete(m_strFileName);

            base.Dispose(disposing);
        }

        #endregion

        #region Eventhandling...
        protected override void OnMouseEnter(EventArgs e)
        {
            // Repaints only when the state actually changes, so repeated enter events cost
            // nothing.
            if (m_eState != ItemState.Active)
            {
                m_eState = ItemState.Active;
                Invalidate();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (m_eState != ItemState.Normal)
            {
                m_eState = ItemState.Normal;
                Invalidate();
            }

            // Raised on every leave, even when the state was already Normal.
            this.OnHideBigImage(new EventArgs());

            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Check if image big and restrict if neccessary
            if (this.Image != null)
            {
                // The helper may return this.Image itself or a new resampled image. Only a new one
                // is disposed after drawing, because the original still belongs to the Image
                // property.
                Image pvwImage = (Bradanor.SA.Core.DrawHelper.GetResampleThumb(this.Image, this.Size));

                // Centres the thumbnail by halving the spare space. For example, a width of 120
                // with a thumb width of 100 gives an offset of 10.
                int offsetX = (this.Width - pvwImage.Width) >> 1;
                int offsetY = (this.Height - pvwImage.Height) >> 1;

                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                e.Graphics.DrawImage(pvwImage, offsetX, offsetY);
                if (!object.ReferenceEquals(pvwImage, this.Image))
                    pvwImage.Dispose();
            }
            else
            {
                base.OnPaint(e);
            }

            if (m_eState == ItemState.Active)
            {
                // Shrinks the rectangle by one so the 1-pixel pen's right and bottom edges fall
                // inside the client area.
                Rectangle frameRect = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, 
                    this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                e.Graphics.DrawRectangle(Pens.Blue, frameRect);
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover (e);
            // Asks for the big preview only when the item sits directly in a SnapShot, passing its
            // bounds in screen coordinates.
            if (this.Parent is SnapShot)
            {
                this.OnShowBigImage (new ShowBigImageEventArgs(this.Image, this.RectangleToScreen(this.ClientRectangle)));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Parent is SnapShot && e.Button == MouseButtons.Left)
            {
                // Reads a fresh copy from disk, which is passed on even if it is null.
                WorkAreaInfo workArea = this.Deserialize();				
                ((SnapShot)this.Parent).OnSnapShotClickEvent(new SnapShotEventArgs(workArea));
                
                this.OnHideBigImage(new EventArgs());
            }
            base.OnMouseDown(e);
        }
        #endregion
        #region ...OnShowBigImage...
        public delegate void ShowBigImageHandler(object sender, ShowBigImageEventArgs sbiea);
        private event ShowBigImageHandler ShowBigImageEvent;
        public event ShowBigImageHandler ShowBigImage
        {
            add
            {
                // Locking on the item keeps concurrent subscribe and unsubscribe calls from losing
                // handlers.
                lock (this) ShowBigImageEvent += value;
            }
            remove
            {
                lock (this) ShowBigImageEvent -= value;
            }
        }
        /// <summary>
        /// Raised only from OnMouseHover. It does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnShowBigImage(ShowBigImageEventArgs sbiea)
        {
            if (ShowBigImageEvent != null) ShowBigImageEvent(this, sbiea);
        }
        #endregion
        #region ...OnHideBigImage...
        public delegate void HideBigImageHandler(object sender, EventArgs e);
        private event HideBigImageHandler HideBigImageEvent;
        public event HideBigImageHandler HideBigImage
        {
            add
            {
                lock (this) HideBigImageEvent += value;
            }
            remove
            {
                lock (this) HideBigImageEvent -= value;
            }
        }
        /// <summary>
        /// Called on mouse leave and after a left click on a SnapShot parent.
        /// </summary>
        protected virtual void OnHideBigImage(EventArgs e)
        {
            if (HideBigImageEvent != null) HideBigImageEvent(this, e);
        }
        #endregion


        #region ItemState
        public enum ItemState
        {
            Normal = 0,
            Active = 1,
            /// <summary>
            /// Pressed and Pushed are never assigned in this class.
            /// </summary>
            Pressed = 2,
            Pushed = 3
        }
        #endregion
    }
}
