// Stand-in for the Windows 7 taskbar of the Windows API Code Pack (not served by any registry here).
// It keeps what it is given and writes one line to standard output for each change the real
// taskbar would show. Clicks on the real taskbar never happen here, so no event is raised.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// Keeps the taskbar state the program sets, such as the overlay icon, the progress state and
    /// the tabbed thumbnail previews, and reports each change as a Console line that tests read
    /// back. The library's TaskbarProgressBarState also has Normal, Error and Paused, which this
    /// stub leaves out.
    /// </summary>
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Indeterminate
    }

    public class TaskbarManager
    {
        private static readonly TaskbarManager _instance = new TaskbarManager();

        private TaskbarManager()
        {
            TabbedThumbnail = new TabbedThumbnailManager();
        }

        /// <summary>
        /// Always true in this stub, whereas the library's property is true only on Windows 7 or
        /// later.
        /// </summary>
        public static bool IsPlatformSupported
        {
            get { return true; }
        }

        public static TaskbarManager Instance
        {
            get { return _instance; }
        }

        public TabbedThumbnailManager TabbedThumbnail { get; private set; }

        public Icon OverlayIcon { get; private set; }

        public TaskbarProgressBarState ProgressState { get; private set; }

        public void SetOverlayIcon(Icon icon, string accessibilityText)
        {
            OverlayIcon = icon;
            Console.WriteLine("Taskbar: overlay icon {0} ({1})", icon == null ? "cleared" : "set", accessibilityText);
        }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            ProgressState = state;
            Console.WriteLine("Taskbar: progress state {0}", state);
        }
    }

    public class TabbedThumbnailManager
    {
        private readonly List<TabbedThumbnail> _previews = new List<TabbedThumbnail>();

        public TabbedThumbnail ActiveTab { get; private set; }

        public void AddThumbnailPreview(TabbedThumbnail preview)
        {
            _previews.Add(preview);
            Console.WriteLine("Taskbar: thumbnail added: {0}", preview.Title);
        }

        public void RemoveThumbnailPreview(Control control)
        {
            TabbedThumbnail preview = GetThumbnailPreview(control);
            if (preview != null)
            {
                _previews.Remove(preview);
                Console.WriteLine("Taskbar: thumbnail removed: {0}", preview.Title);
            }
        }

        public bool IsThumbnailPreviewAdded(Control control)
        {
            return GetThumbnailPreview(control) != null;
        }

        public TabbedThumbnail GetThumbnailPreview(Control control)
        {
            return _previews.Find(p => p.WindowHandle == control.Handle);
        }

        public void SetActiveTab(Control control)
        {
            ActiveTab = GetThumbnailPreview(control);
        }
    }

    public class TabbedThumbnail
    {
        public TabbedThumbnail(IntPtr parentWindowHandle, IntPtr windowHandle)
        {
            ParentWindowHandle = parentWindowHandle;
            WindowHandle = windowHandle;
        }

        public event EventHandler<TabbedThumbnailEventArgs> TabbedThumbnailActivated;
        public event EventHandler<TabbedThumbnailEventArgs> TabbedThumbnailClosed;

        public IntPtr ParentWindowHandle { get; private set; }

        public IntPtr WindowHandle { get; private set; }

        public bool DisplayFrameAroundBitmap { get; set; }

        public Icon WindowIcon { get; private set; }

        public Bitmap Image { get; private set; }

        public string Title
        {
            get
            {
                Control window = Control.FromHandle(WindowHandle);
                return window == null ? null : window.Text;
            }
        }

        public void SetWindowIcon(Icon icon)
        {
            WindowIcon = icon;
        }

        public void SetImage(Bitmap bitmap)
        {
            Image = new Bitmap(bitmap);
            Console.WriteLine("Taskbar: thumbnail image: {0}", Title);
        }
    }

    public class TabbedThumbnailEventArgs : EventArgs
    {
        public TabbedThumbnailEventArgs(IntPtr windowHandle, TabbedThumbnail preview)
        {
            WindowHandle = windowHandle;
            TabbedThumbnail = preview;
        }

        public IntPtr WindowHandle { get; private set; }

        public TabbedThumbnail TabbedThumbnail { get; private set; }
    }
}
