/*
 * Lets a user drop a single JPG or BMP image, drag an elliptical selection on it, pick a
 * gray-level threshold from a histogram or by right-clicking a sample spot, and then see and save
 * the selection recoloured into above- and below-threshold pixels along with the share of
 * above-threshold pixels. Dropping an image resets all analysis state. Releasing a drag builds the
 * selection, then the grayscale table, then the histogram, in that order, because each step reads
 * the one before it. A threshold click or colour pick stores _Threshold and calls Perform, which
 * recolours through ApplyThreshold and redraws the histogram; the mode radio buttons and the
 * background checkbox rerun Perform only once a threshold exists. On load the form also checks
 * where the executable runs from, and compares file times with a server folder to refresh the
 * Updater or hand over to it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace GoldenEye
{
    public partial class GoldenEye : Form
    {
        /// <summary>
        /// Working copy of the dropped image, detached from its file. Every coordinate conversion,
        /// grayscale pass and result bitmap is sized from it.
        /// </summary>
        private Image _ImgImported = null;                  // image imported
        /// <summary>
        /// Kept so that btnSave_Click writes the result in the same format the image was loaded in.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat _ImgFormat = null;   // file format of the image imported
        /// <summary>
        /// Stored in pboxOriginal client coordinates, not image coordinates. It is the centre of
        /// the ellipse being dragged.
        /// </summary>
        private Point _DragStart = new Point(0, 0);         // mouse drag start location
        private Boolean _IsLeftMouseDrag = false;
        private String _Filename = "";
        /// <summary>
        /// Share of selected pixels above the threshold, rounded to one decimal. It feeds both the
        /// label and the saved file name.
        /// </summary>
        private Double _Percentage = 0;
        /// <summary>
        /// Set when the Updater started this instance, so a still-newer server exe shows a message
        /// instead of relaunching the Updater again in a loop.
        /// </summary>
        private Boolean _CalledByUpdater = false;
        private String _FileFromCommandLine = "";
        /// <summary>
        /// Swapped with _ColorBelowThreshold by the Cu-Al/Au-Al radio buttons, so the Lime "in"
        /// colour marks bright pixels in one mode and dark pixels in the other.
        /// </summary>
        private Color _ColorAboveThreshold;
        private Color _ColorBelowThreshold;
        private Selection _Selection;
        /// <summary>
        /// A value of -1 means no threshold has been chosen for the current selection. Otherwise it
        /// is a gray level, and pixels strictly greater than it count as above.
        /// </summary>
        private Int32 _Threshold;
        /// <summary>
        /// Indexed [x, y] at full image size. Only the selection's box, padded by 20 pixels, is
        /// filled; other cells stay 0.
        /// </summary>
        private Int32[,] _GrayscaleValues;
        /// <summary>
        /// 256 bins of pixel counts per gray level inside the selection ellipse.
        /// </summary>
        private Int32[] _Occurences;
        private Color _SelectionColor = Color.OrangeRed;
        private Color _SelectingColor = Color.Yellow;
        private Color _ColorThresholdBar = Color.Yellow;
        private Color _ColorIn = Color.Lime;
        private Color _ColorOut = Color.Red;
        private Color _ColorBackColor = Color.Black;

        #region Constructor
        public GoldenEye()
        {
            InitializeComponent();
        }
        /// <summary>
        /// When several arguments are given, the last one decides _FileFromCommandLine. The file
        /// name is handed on to the Updater when this instance relaunches through it.
        /// </summary>
        public GoldenEye(String[] args) : this()
        {
            foreach (String arg in args)                    // a file name, or the Updater's key word with the file name
            {
                // An argument carrying the Updater prefix marks this run as Updater-started. The
                // text after the prefix is passed through SpaceIn before it is kept as the file
                // name.
                if (arg.StartsWith(GlobalScope.Globals.CalledByUpdaterKeyWord))
                {
                    _CalledByUpdater = true;
                    _FileFromCommandLine = GlobalScope.Globals.SpaceIn(arg.Substring(GlobalScope.Globals.CalledByUpdaterKeyWord.Length));
                }
                else
                {
                    _FileFromCommandLine = arg;
                }
            }
        }
        #endregion
        #region Form Load
        private void GoldenEye_Load(object sender, System.EventArgs e)
        {
            #region ... and in the middle ...
            // Centres the form on the primary screen; for example, a 1280-wide form on a 1920-wide
            // screen lands at x = (1920 - 1280) / 2 = 320.
            this.Location = new Point((int)Math.Round((Screen.PrimaryScreen.Bounds.Width - this.Size.Width) / 2.0), (int)Math.Round((Screen.PrimaryScreen.Bounds.Height - this.Size.Height) / 2.0));
            #endregion >>>
            lblPercentAbove.Text = "";                      // label which will show the percentage of pixels above threshold
            lblSavedAs.Text = "";                           // label which will show where the image has been saved
            _ColorAboveThreshold = _ColorIn;                // color for pixels above threshold (i.e. IN)
            _ColorBelowThreshold = _ColorOut;               // color for pixels below threshold (i.e. OUT)
            #region Status Check
            //
            // SECURITY: following check prevents running this software on any remote location
            // -----------------------------------
            //
            
            System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetEntryAssembly();
            String thisLocation = Path.GetFullPath(thisAssembly.Location);        // full path of this executable
            // The run is blocked when the path names a particular server, or when it has no "c:"
            // in it. The comparison is case-insensitive because both sides are lowercased.
            if (thisLocation.ToLower().Contains("fileserver.example") || !thisLocation.ToLower().Contains(@"c:"))
            {
                // Paths containing "debug" skip the block, so builds run from a debug output
                // folder still start.
                if (thisLocation.ToLower().Contains(@"debug"))
                {
                    ; // ignore check when in debug mode
                }
                else
                {
                    MessageBox.Show("You can only run " + GlobalScope.Globals.SoftwareDescription + " locally!", GlobalScope.Globals.SoftwareDescription, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Application.Exit only asks the message loop to end. The return stops this
                    // handler before the registration and update checks run.
                    Application.Exit();
                    return;
                }
            }
            
            GlobalScope.Globals.RegisterUser(GlobalScope.Globals.SoftwareDescription + " (v" + GlobalScope.Globals.BuildVersion + ")");
            #endregion status check
            #region Update checks
            // The Updater is refreshed before the main exe is compared, so a relaunch further down
            // starts the newest Updater available.
            String _PathToServerUpdaterFile = GlobalScope.Globals.PathToServerVersion + "\\" + GlobalScope.Globals.UpdaterExeFile;
            String _PathToLocalUpdaterFile = GlobalScope.Globals.CurrentExe.DirectoryName + "\\" + GlobalScope.Globals.UpdaterExeFile;
            if (File.Exists(_PathToServerUpdaterFile))
            {
                FileInfo _ServerFileInfo = new FileInfo(_PathToServerUpdaterFile);
                FileInfo _LocalFileInfo = new FileInfo(_PathToLocalUpdaterFile);
                // Only the last-write times are compared. A missing local Updater file reports a
                // very early time, so it counts as older and gets copied.
                if (_LocalFileInfo.LastWriteTimeUtc < _ServerFileInfo.LastWriteTimeUtc) // local Updater EXE should be newer than the one on the server
                {
                    try
                    {
                        File.Copy(_PathToServerUpdaterFile, _PathToLocalUpdaterFile, true);     // local copy force overwrite!
                        Thread.Sleep(1000);
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show("A newer version of " + GlobalScope.Globals.UpdaterModuleDescription + " was found on the server, but automatic update could not be executed. Please try again or update manually!" + "\n\n" + x.Message, "Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Server could not be accessed to check for version of the Updater! Please try again or update manually if necessary!", "Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // main exe
            if (File.Exists(GlobalScope.Globals.PathToServerVersion + "\\" + GlobalScope.Globals.FileNameOfSoftware))
            {
                FileInfo _ExeOnServerInfo = new FileInfo(GlobalScope.Globals.PathToServerVersion + "\\" + GlobalScope.Globals.FileNameOfSoftware);
                System.Reflection.Assembly _ThisAssembly = System.Reflection.Assembly.GetEntryAssembly();
                String _ThisLocation = Path.GetFullPath(_ThisAssembly.Location);        // full path of this executable
                FileInfo _ThisFileInfo = new FileInfo(_ThisLocation);
                if (_ThisFileInfo.LastWriteTimeUtc < _ExeOnServerInfo.LastWriteTimeUtc)
                {
                    // Stops here when the Updater has already run once for this start, which
                    // prevents an endless update-and-restart cycle.
                    if (_CalledByUpdater)
                    {
                        MessageBox.Show("A newer version was found on the server, but automatic update was already executed. Please try again or update manually if necessary!", "Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    try
                    {
                        String _ThisDirectory = System.IO.Path.GetDirectoryName(_ThisAssembly.Location);
                        String _UpdaterExe = _ThisDirectory + "\\" + GlobalScope.Globals.UpdaterExeFile;
                        // The Updater gets the legal-update key word followed by the command-line
                        // file passed through SpaceOut, so it can restart this program on the same
                        // file.
                        System.Diagnostics.Process.Start(_UpdaterExe, GlobalScope.Globals.LegalUpdateKeyWord + GlobalScope.Globals.SpaceOut(_FileFromCommandLine));
                        System.Windows.Forms.Application.Exit();
                    }
                    catch
                    {
                        MessageBox.Show("A newer version was found on the server, but automatic update could not be executed. Please try again or update manually!", "Version", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            #endregion Update checks
        }
        #endregion
        #region mouse events
        /// <summary>
        /// Left button starts an ellipse drag on the original image. Right button samples a
        /// threshold at once, but only after a selection exists.
        /// </summary>
        private void pbox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)                      // starting point for selection
            {
                _IsLeftMouseDrag = true;
                _DragStart = new Point(e.X, e.Y);
            }
            if (e.Button == MouseButtons.Right)                     // use color from this point as threshold
            {
                ColorPicker(new Point(e.X, e.Y));
            }
        }
        /// <summary>
        /// A right click on the result picks a threshold only while none has been chosen, when the
        /// result still shows the untouched selection. The canvas-to-image conversion in
        /// ColorPicker is based on pboxOriginal, which works here because drag-drop gives both
        /// boxes the same size.
        /// </summary>
        private void pboxResult_MouseDown(object sender, MouseEventArgs e)
        {
            #region right click selects threshold from colour pick
            if (e.Button == MouseButtons.Right && _Threshold < 0)
            {
                ColorPicker(new Point(e.X, e.Y));
            }
            #endregion
        }
        /// <summary>
        /// Averages the gray values in a 7×7 window around the clicked point and uses the average
        /// as the threshold. Clicks outside the ellipse are ignored.
        /// </summary>
        private void ColorPicker(Point P)
        {
            if (_Selection == null)
                return;
            Point p = CanvasToImg(P);
            if (_Selection.IsInEllipse(p))
            {
                // Near an edge the window shrinks. For example, at image point (1, 10) x runs 0..4
                // and y runs 7..13, so the average covers 35 pixels instead of 49.
                int _x1 = Math.Max(0, p.X - 3);         // clip at available image area
                int _x2 = Math.Min(p.X + 3, _GrayscaleValues.GetLength(0) - 1);
                int _y1 = Math.Max(0, p.Y - 3);
                int _y2 = Math.Min(p.Y + 3, _GrayscaleValues.GetLength(1) - 1);
                Int32 noSelected = 0;
                Int32 totalSelected = 0;
                for (int x = _x1; x <= _x2; x++)               // calculate average value of the pixels around
                {
                    for (int y = _y1; y <= _y2; y++)
                    {
                        totalSelected += _GrayscaleValues[x, y];
                        noSelected++;
                    }
                }
                // Integer division is avoided by casting to double first, so a sum of 4410 over 49
                // pixels gives exactly 90.
                _Threshold = (int)Math.Round((double)totalSelected / noSelected);
                Perform();
            }
        }
        /// <summary>
        /// Ends a left drag by turning the dragged ellipse into the stored selection. It then
        /// rebuilds the grayscale table and histogram and clears any previous threshold.
        /// </summary>
        private void pbox_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && _IsLeftMouseDrag == true)
            {
                _IsLeftMouseDrag = false;
                pboxOriginal.Refresh();                      // to get rid of the drawn selecting ellipse
                #region Draw Selection Ellipse and determine thresholds
                // A drag with no movement on either axis would give a zero-width or zero-height
                // ellipse, so no selection is made.
                if (_DragStart.X == e.X || _DragStart.Y == e.Y)     // not dragging => return
                    return;
                Cursor = Cursors.WaitCursor;
                Point dragEnd = ((Control)sender).PointToClient(MousePosition);
                #region Calculate diameter from drag
                // Both ends are converted into image pixels, so the selection and every later pass
                // work at full image resolution, not at the display size.
                Point p1 = CanvasToImg(dragEnd);                // end point of selection
                Point p2 = CanvasToImg(_DragStart);             // start point of selection
                Int32 _x = p2.X - p1.X;
                Int32 _y = p2.Y - p1.Y;
                // The semi-axes are √2 times the drag offsets, so the ellipse centred on the drag
                // start passes through the drag end, because (dx/a)² + (dy/b)² = ½ + ½ = 1. For
                // example, an offset of (100, 50) gives a = 141 and b = 71.
                Int32 _a = (Int32)Math.Abs(Math.Round(Math.Sqrt(2) * _x));
                Int32 _b = (Int32)Math.Abs(Math.Round(Math.Sqrt(2) * _y));
                Int32 _resX = p2.X - _a;
                Int32 _resY = p2.Y - _b;
                Int32 _resW = 2 * _a;
                Int32 _resH = 2 * _b;
                Rectangle _R = new System.Drawing.Rectangle(_resX, _resY, _resW, _resH);
                _Selection = new Selection(_R);
                #endregion
                // Resetting to -1 makes DrawHistogram paint every bar in the below colour. It also
                // hides the histogram marker, which is drawn only for thresholds above zero.
                _Threshold = -1;
                lblPercentAbove.Text = "";
                // The grayscale table must be built before Occurences, which reads it.
                _GrayscaleValues = GrayScaleValues();
                _Occurences = Occurences();
                DrawSelection();
                DrawHistogram();
                Cursor = Cursors.Default;
                #endregion
            }
        }
        /// <summary>
        /// While dragging, draws the dashed rubber-band ellipse in canvas coordinates, using the
        /// same √2 geometry as pbox_MouseUp. Every mouse move triggers this through Refresh.
        /// </summary>
        private void pbox_Paint(object sender, PaintEventArgs e)
        {
            if (_IsLeftMouseDrag == true)
            {
                #region Draw Mouse Selection
                Point dragEnd = ((Control)sender).PointToClient(MousePosition);
                #region Get Rectangle around Ellipse
                Int32 _x, _y, _w, _h;
                Rectangle _R;
                double _dx = _DragStart.X - dragEnd.X;
                double _dy = _DragStart.Y - dragEnd.Y;
                Int32 _a = (Int32)Math.Round(Math.Sqrt(2) * _dx);
                Int32 _b = (Int32)Math.Round(Math.Sqrt(2) * _dy);
                _x = _DragStart.X - _a;
                _y = _DragStart.Y - _b;
                _w = 2 * _a;
                _h = 2 * _b;
                _R = new System.Drawing.Rectangle(_x, _y, _w, _h);
                #endregion

                Pen pen = new Pen(_SelectingColor, 1);
                pen.DashStyle = DashStyle.Dash;
                e.Graphics.DrawEllipse(pen, _R);
                pen.Dispose();
                #endregion
            }
        }
        private void pbox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_IsLeftMouseDrag == true)
            {
                pboxOriginal.Refresh();                      // to erase the selecting ellipse if dragging
            }
        }
        #endregion
        #region Procedures
        /// <summary>
        /// Shows the selection on a clone of the image and puts only the selected region, on the
        /// panel colour, in the result box. The imported image itself is never drawn on.
        /// </summary>
        private void DrawSelection()
        {
            pboxOriginal.Image = (Image)_ImgImported.Clone();
            Graphics g = Graphics.FromImage(pboxOriginal.Image);
            // The pen is widened by the image-to-display ratio so it still looks thin once zoomed
            // down. For example, a 1200-wide image in a 600-wide box gives scale 2, a 2-pixel dash
            // and an 8×8 centre dot.
            Int32 scale = (int)Math.Ceiling(_ImgImported.Width / (float)pboxOriginal.Width);
            Pen pen = new Pen(_SelectionColor, scale);
            pen.DashStyle = DashStyle.Dash;
            g.DrawEllipse(pen, _Selection.R);
            Brush brush = new SolidBrush(_SelectionColor);
            Point Center = _Selection.Center;
            Rectangle R = new Rectangle(Center.X - scale * 2, _Selection.Center.Y - scale * 2, scale * 4, scale * 4);
            g.FillEllipse(brush, R);
            pboxOriginal.Refresh();                      // to erase the selecting ellipse if dragging
            g.Dispose();
            pen.Dispose();
            brush.Dispose();
            //
            // show selection also in result
            //
            Bitmap result = new Bitmap(_ImgImported.Width, _ImgImported.Height);
            Graphics SelectedOnly = Graphics.FromImage(result);
            SelectedOnly.Clear(this.pnlResult.BackColor);                 // background = panel colour
            // A TextureBrush tiles the image from the bitmap origin, and the result bitmap has the
            // same size. So filling the ellipse copies the original pixels into it at their own
            // positions.
            TextureBrush SelectedRegion = new TextureBrush(_ImgImported);
            SelectedOnly.FillEllipse(SelectedRegion, _Selection.R);
            SelectedRegion.Dispose();
            pboxResult.Image = result;
            lblSavedAs.Text = "";
            SelectedOnly.Dispose();
        }
        /// <summary>
        /// Converts the selection's box, widened by delta = 20 and clipped to the image, into gray
        /// levels. It uses weights 0.2989, 0.5870 and 0.1140, which sum to 0.9999, so after
        /// flooring pure white gives 254 and no pixel reaches 255.
        /// </summary>
        private Int32[,] GrayScaleValues()
        {
            Int32 delta = 20;
            Int32[,] Values = new Int32[_ImgImported.Width, _ImgImported.Height];
            Bitmap b = new Bitmap(_ImgImported);
            #region get boundaries of selection
            Int32 x1 = Math.Max(0, _Selection.x1 - delta);         // clip at available image area
            // The upper bounds are exclusive, because the loops below use <, so clipping to Width
            // and Height is enough.
            Int32 x2 = Math.Min(_Selection.x2 + delta, b.Width);
            Int32 y1 = Math.Max(0, _Selection.y1 - delta);
            Int32 y2 = Math.Min(_Selection.y2 + delta, b.Height);
            #endregion
            #region Loop over all pixels
            for (Int32 x = x1; x < x2; x++)
            {
                for (Int32 y = y1; y < y2; y++)
                {
                    Color pixel = b.GetPixel(x, y);
                    Int32 gray = (Int32)(Math.Floor(0.2989 * pixel.R + 0.5870 * pixel.G + 0.1140 * pixel.B));
                    Values[x, y] = gray;
                }
            }
            #endregion
            b.Dispose();
            return Values;
        }
        /// <summary>
        /// Counts, for each gray level 0..255, how many pixels inside the selection ellipse have
        /// that level. Pixels in the box but outside the ellipse are skipped.
        /// </summary>
        private Int32[] Occurences()            // returns occurrences of colour group
        {
            Int32[] Values = new Int32[256];
            #region get boundaries of selection
            Int32 x1 = Math.Max(0, _Selection.x1);         // clip at available image area
            Int32 x2 = Math.Min(_Selection.x2, _GrayscaleValues.GetLength(0));
            Int32 y1 = Math.Max(0, _Selection.y1);
            Int32 y2 = Math.Min(_Selection.y2, _GrayscaleValues.GetLength(1));
            #endregion
            for (Int32 x = x1; x < x2; x++)
            {
                for (Int32 y = y1; y < y2; y++)
                {
                    if (_Selection.IsInEllipse(new Point(x, y)))
                    {
                        Values[_GrayscaleValues[x, y]]++;
                    }
                }
            }
            return Values;
        }
        /// <summary>
        /// Renders the 256 bins into a bitmap sized to pboxHist. Each bin first gets a full-height
        /// bar in its own gray shade, then a coloured bar whose height is proportional to its
        /// count, with the tallest bin reaching the top.
        /// </summary>
        private void DrawHistogram()
        {
            Bitmap TheHistogram = new Bitmap(pboxHist.Width, pboxHist.Height);
            Graphics graph = Graphics.FromImage(TheHistogram);
            graph.Clear(Color.White);               // background
            Single scale = (float)TheHistogram.Height / _Occurences.Max();     // ratio between numbers of occurrences and graph height
            #region Draw bars
            for (Int32 i = 255; i >= 0; i--)
            {
                // Each bin is Width/256 wide; for example, in the 607-pixel box each bin is about
                // 2.37 pixels.
                Single x1 = i * ((float)TheHistogram.Width / 256);
                Single x2 = (i + 1) * ((float)TheHistogram.Width / 256);
                // The coloured bar starts at y1 and is given the full height, so it runs past the
                // bottom edge and is clipped there.
                Single y1 = TheHistogram.Height - _Occurences[i] * scale;
                RectangleF section = new RectangleF(x1, y1, x2 - x1, TheHistogram.Height);
                var barBrush = new SolidBrush(Color.FromArgb(i, i, i));     // brush for drawing histogram bar
                graph.FillRectangle(barBrush, new RectangleF(x1, 0, x2 - x1, TheHistogram.Height));
                Brush threshold;
                // With no threshold (-1) or a threshold of 0, every bar gets the below colour.
                // Otherwise bins strictly above the threshold get the above colour, matching the >
                // test in ApplyThreshold.
                if (this._Threshold < 1)
                {
                    threshold = new SolidBrush(_ColorBelowThreshold);
                }
                else
                {
                    if (i > this._Threshold) threshold = new SolidBrush(_ColorAboveThreshold);
                    else threshold = new SolidBrush(_ColorBelowThreshold);
                }
                graph.FillRectangle(threshold, section);
                barBrush.Dispose();
                threshold.Dispose();
            }
            #endregion
            graph.Dispose();
            #region Set image and graphics
            this.pboxHist.Image = TheHistogram;
            #endregion
        }
        /// <summary>
        /// Maps the click position linearly onto gray levels 0..256. For example, x = 303 in a
        /// 607-wide box gives round(303 / 607 × 256) = 128.
        /// </summary>
        private void pboxHist_MouseClick(object sender, MouseEventArgs e)
        {
            if (_Selection == null)
                return;
            Cursor = Cursors.WaitCursor;
            _Threshold = (Int32)Math.Round((double)e.X / pboxHist.Width * 256.0);
            Perform();
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Recolours the result for the current threshold and mode, updates the percentage label
        /// and redraws the histogram colours. Callers must have a selection and a grayscale table
        /// in place.
        /// </summary>
        private void Perform()                      // change colours according to threshold
        {
            // Repaints at once so pboxHist_Paint moves the marker before the slower recolouring
            // starts.
            pboxHist.Refresh();                     // to update threshold marker
            _Percentage = Math.Round(ApplyThreshold(), 1);
            if (rbtnCuAl.Checked)
            {
                lblPercentAbove.Text = string.Format("Cu-Al: IMC {0:0.0}%", _Percentage);
            }
            else
            {
                // In Au-Al mode the colours are swapped, so the "in" colour marks pixels at or
                // below the threshold. The label therefore shows 100 minus the above share; for
                // example, 23.7% above is shown as 76.3%.
                lblPercentAbove.Text = string.Format("Au-Al: IMC {0:0.0}%", 100.0 - _Percentage);   // inverse counting!
            }
            DrawHistogram();
        }
        /// <summary>
        /// Scales a point in pboxOriginal into image pixels; for example, with a 1200×1106 image in
        /// a 600×553 box, canvas (100, 50) becomes (200, 100). This is exact only because drag-drop
        /// sizes the box to the image's aspect ratio.
        /// </summary>
        private Point CanvasToImg(Point P)      // Position must be in Image Coordinates (start measuring upleft at zero)
        {
            #region Convert [p1 relative to screen layout] to [p2 relative to original image]
            Double Wlayout = pboxOriginal.Width;
            Double Hlayout = pboxOriginal.Height;
            Double Wim = _ImgImported.Width;
            Double Him = _ImgImported.Height;
            Double scaleX = Wlayout / Wim;
            Double scaleY = Hlayout / Him;
            Int32 x = (Int32)Math.Round(P.X / scaleX);
            Int32 y = (Int32)Math.Round(P.Y / scaleY);
            Point q = new Point(x, y);
            #endregion
            return q;
        }
        /// <summary>
        /// Inverse of CanvasToImg: the same scale factors, but multiplying instead of dividing.
        /// </summary>
        private Point ImgToCanvas(Point P)      // convert img coordinates to canvas coords
        {
            #region Convert [p1 relative to original image] to [p2 relative to screen layout]
            Double Wlayout = pboxOriginal.Width;
            Double Hlayout = pboxOriginal.Height;
            Double Wim = _ImgImported.Width;
            Double Him = _ImgImported.Height;
            Double scaleX = Wlayout / Wim;
            Double scaleY = Hlayout / Him;
            Int32 x = (Int32)Math.Round(P.X * scaleX);
            Int32 y = (Int32)Math.Round(P.Y * scaleY);
            Point q = new Point(x, y);
            #endregion
            return q;
        }
        /// <summary>
        /// Draws the threshold as a 2-pixel vertical line at Width/256 × threshold. Nothing is
        /// drawn when the threshold is -1 or 0.
        /// </summary>
        private void pboxHist_Paint(object sender, PaintEventArgs e)
        {
            #region Show threshold marker
            if (_Threshold > 0)
            {
                float x = ((float)this.pboxHist.Width / 256 * _Threshold);
                PointF p1 = new PointF(x, 0);
                PointF p2 = new PointF(x, this.pboxHist.Height);
                Pen ThresholdLine = new Pen(_ColorThresholdBar, 2);
                e.Graphics.DrawLine(ThresholdLine, p1, p2);
                ThresholdLine.Dispose();
            }
            #endregion
        }
        /// <summary>
        /// Builds an image-sized bitmap filled with the below colour and sets each selected pixel
        /// above the threshold to the above colour. It then pastes that bitmap's ellipse onto the
        /// original or a black background and returns P/N as a percentage; for example, 237 of 1000
        /// pixels gives 23.7.
        /// </summary>
        private Double ApplyThreshold()           // change threshold and colours, return percentage of image above threshold colour
        {
            Int32 N = 0;    // total nr. of pixels in selection
            Int32 P = 0;    // total nr. of pixels in selection above threshold
            #region Determine boundaries of selected ellipse
            Int32 x1 = Math.Max(0, _Selection.x1);         // clip at available image area
            Int32 x2 = Math.Min(_Selection.x2, _GrayscaleValues.GetLength(0));
            Int32 y1 = Math.Max(0, _Selection.y1);
            Int32 y2 = Math.Min(_Selection.y2, _GrayscaleValues.GetLength(1));
            #endregion
            #region Apply colour to image for result of threshold
            // Copying _ImgImported is only a way to get a bitmap of matching size. Its content is
            // cleared at once.
            Bitmap result = new Bitmap(_ImgImported);
            Graphics g = Graphics.FromImage(result);
            g.Clear(_ColorBelowThreshold);      // just to get the bitmap coloured; result to be shown later
            g.Dispose();
            #endregion
            for (Int32 x = x1; x < x2; x++)
            {
                for (Int32 y = y1; y < y2; y++)
                {
                    if (_Selection.IsInEllipse(new Point(x, y)))    // keep within selection
                    {
                        N++;
                        if (_GrayscaleValues[x, y] > _Threshold)
                        {
                            result.SetPixel(x, y, _ColorAboveThreshold);        // apply colour to ...
                            P++;
                        }
                    }
                }
            }

            // This assignment is replaced by the composed background further down, so it only
            // matters if later steps are skipped.
            pboxResult.Image = result;              // show result of thresholding

            Bitmap background;
            Graphics resG;
            // The checkbox decides whether the area outside the ellipse shows the original image
            // or plain _ColorBackColor.
            if (this.cboxOriginalInBG.Checked)
            {
                background = new Bitmap(_ImgImported);
                resG = Graphics.FromImage(background);
            }
            else
            {
                background = new Bitmap(_ImgImported.Width, _ImgImported.Height);
                resG = Graphics.FromImage(background);
                resG.Clear(_ColorBackColor);
            }
            // show result in selection
            TextureBrush colouredRegion = new TextureBrush(result);
            resG.FillEllipse(colouredRegion, _Selection.R);
            colouredRegion.Dispose();
            pboxResult.Image = background;              // show result of thresholding
            lblSavedAs.Text = "";
            resG.Dispose();
            return 100.0 * P / N;
        }
        #endregion

        /// <summary>
        /// Loads the first dropped file into a fresh bitmap, clears every earlier selection,
        /// threshold and image, and then sizes and centres both picture boxes to the image's aspect
        /// ratio.
        /// </summary>
        private void pnlOriginal_DragDrop(object sender, DragEventArgs e)
        {
            #region Load drag'n dropped image
            String[] paths = (String[])e.Data.GetData(DataFormats.FileDrop);
            try
            {
                Bitmap org = (Bitmap)Bitmap.FromFile(paths[0], true);
                // The pixels are drawn into a new bitmap so the loaded one can be disposed; a GDI+
                // bitmap from FromFile keeps its file locked until then.
                Bitmap copy = new Bitmap(org.Width, org.Height);
                Graphics gr = Graphics.FromImage(copy);
                gr.DrawImage(org, new Rectangle(0, 0, copy.Width, copy.Height), 0, 0, copy.Width, copy.Height, GraphicsUnit.Pixel);
                gr.Dispose();
                _ImgImported = copy;
                _ImgFormat = org.RawFormat;
                org.Dispose();                                  // release the file
                _Filename = paths[0];
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not load image file!" + "\n\n" + ex.Message, "Select image", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion
            // These must be reset together: the handlers test _Selection for null and _Threshold
            // for < 0 to decide whether there is anything to redraw or save.
            _Threshold = -1;
            _Occurences = null;
            _Selection = null;
            _GrayscaleValues = null;
            #region Clear previous images
            pboxOriginal.Image = null;
            lblSavedAs.Text = "";
            pboxResult.Image = null;
            pboxHist.Image = null;
            #endregion
            pboxOriginal.Image = this._ImgImported;              // load drag'n dropped image
            // The box is first reset to the largest allowed size, so the aspect fit below starts
            // from 600×553 whatever size the previous image left.
            pboxOriginal.Width = 600;                       // max. image size
            pboxOriginal.Height = 553;
            #region stretch image to canvas and keep aspect ratio
            Double ratioW = (Double)pboxOriginal.Width / _ImgImported.Width;
            Double ratioH = (Double)pboxOriginal.Height / _ImgImported.Height;
            Int32 theHeight = pboxOriginal.Height;
            Int32 theWidth = pboxOriginal.Width;
            // The tighter ratio wins. For example, a 1200×800 image gives ratioW 0.5 and ratioH
            // 0.69, so the width stays 600 and the height becomes floor(800 × 0.5) = 400.
            if (ratioH > ratioW)
            {
                theHeight = (Int32)(Math.Floor(_ImgImported.Height * ratioW));
            }
            else
            {
                theWidth = (Int32)(Math.Floor(_ImgImported.Width * ratioH));
            }
            pboxOriginal.Width = theWidth;
            pboxOriginal.Height = theHeight;
            #endregion
            // The result box copies the size and position of the original box, so a click there
            // maps to the same image pixel in CanvasToImg.
            pboxResult.Width = theWidth;
            pboxResult.Height = theHeight;
            pboxOriginal.Visible = true;
            #region put picture boxes in centre
            // Centres inside the 610×563 panel; a 600×400 box lands at (5, 81).
            Int32 x = (Int32)Math.Floor((pnlOriginal.Width - pboxOriginal.Width) / 2.0);
            Int32 y = (Int32)Math.Floor((pnlOriginal.Height - pboxOriginal.Height) / 2.0);
            pboxOriginal.Location = new Point(x, y);
            pboxResult.Location = new System.Drawing.Point(x, y);
            #endregion
        }
        /// <summary>
        /// Offers a drop only for exactly one file whose extension is .jpg or .bmp in any letter
        /// case.
        /// </summary>
        private void pnlOriginal_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop, false))
            {
                String[] paths = (String[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                if (paths.Length == 1)
                {
                    string _Extension = new FileInfo(paths[0]).Extension.ToLower();
                    if (_Extension == ".jpg" || _Extension == ".bmp")     // hoping .jpg/bmp or .JPG/.BMP
                    {
                        e.Effect = System.Windows.Forms.DragDropEffects.All;
                    }
                }
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }
        /// <summary>
        /// Wired to the Cu-Al button only. Because both radio buttons share a container, checking
        /// Au-Al unchecks Cu-Al and fires this handler too.
        /// </summary>
        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            #region toggle threshold color
            if (rbtnCuAl.Checked)
            {
                _ColorAboveThreshold = _ColorIn;
                _ColorBelowThreshold = _ColorOut;
            }
            else
            {
                _ColorAboveThreshold = _ColorOut;
                _ColorBelowThreshold = _ColorIn;
            }
            #endregion
            // Colours are swapped even without a threshold, so the next Perform already uses the
            // new mode.
            if (_Selection == null || _Threshold < 0)
                return;
            Cursor = Cursors.WaitCursor;
            Perform();
            Cursor = Cursors.Default;
        }

        private void cboxOriginalInBG_CheckedChanged(object sender, EventArgs e)
        {
            if (_Selection == null || _Threshold < 0)
                return;
            Cursor = Cursors.WaitCursor;
            Perform();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Saves the result image next to the source file as name_Cxx.ext, where xx is _Percentage
        /// formatted as a two-digit integer. For example, scan.jpg at 23.7% becomes scan_C24.jpg,
        /// and 5.2% gives _C05.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            #region Prevent saving when nothing has been dragged 'n dropped
            if (_Selection == null)
                return;
            if (_Threshold < 0)
                return;
            #endregion
            #region Save image to disk
            FileInfo fileinfo = new FileInfo(_Filename);
            string _Dir = fileinfo.DirectoryName;
            string _Ext = fileinfo.Extension;
            // Removes every occurrence of the extension text from the name, not only the trailing
            // one.
            string _Name = fileinfo.Name.Replace(fileinfo.Extension, "");
            String _SaveFilename = Path.Combine(_Dir, _Name + string.Format("_C{0:00}",_Percentage) + _Ext);
            try
            {
                // The save dialog appears only when the default name already exists, letting the
                // user pick another name or cancel. Otherwise the file is written without asking.
                if (File.Exists(_SaveFilename))
                {
                    sfd.FileName = new FileInfo(_SaveFilename).Name;
                    sfd.InitialDirectory = _Dir;
                    sfd.Filter = string.Format("{0}|*{1}", _Ext.Replace(".", "").ToUpper(), _Ext);        // e.g. "JPG|*.jpg"
                    sfd.Title = "Save";
                    DialogResult _Answer = sfd.ShowDialog();
                    if (_Answer != System.Windows.Forms.DialogResult.OK)     // user cancelled
                    {
                        return;
                    }
                    _SaveFilename = sfd.FileName;
                }
                pboxResult.Image.Save(_SaveFilename, _ImgFormat);       // save the image on disk
                lblSavedAs.Text = string.Format("Saved as {0}", new FileInfo(_SaveFilename).Name);

                // Moves the auto-sized label so its right edge lines up with the result panel's
                // right edge, at 640 + 610 = 1250 with the designer layout.
                lblSavedAs.Location = new Point(pnlResult.Width + pnlResult.Location.X - lblSavedAs.Width, lblSavedAs.Location.Y);
            }
            catch (Exception x)
            {
                MessageBox.Show("Could not save image file!" + "\n\n" + x.Message, "Save", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            #endregion
        }

        /// <summary>
        /// F1 anywhere on the form fills the window with the help panel. Returning true keeps the
        /// key from reaching the focused control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                #region Show help
                lblSource.Text = "(Release on server folder " + GlobalScope.Globals.PathToServerVersion + ")";
                #region Get build year as version indication
                System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetEntryAssembly();
                String thisLocation = System.IO.Path.GetFullPath(thisAssembly.Location);        // full path of this executable
                // The version text is taken from the executable's last-write date, formatted as
                // year, month and day digits.
                DateTime buildTime = new System.IO.FileInfo(thisLocation).LastWriteTimeUtc;
                lblBuild.Text = string.Format("GoldenEye\nNorthwind Labs\nJ. Doe\nBuild v{0:0000}{1:00}{2:00}", buildTime.Year, buildTime.Month, buildTime.Day);
                #endregion
                lblHelp.BackColor = pnlHelp.BackColor;
                pnlHelp.Dock = DockStyle.Fill;
                pnlHelp.Visible = true;
                pnlHelp.BringToFront();
                return true;
                #endregion
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnCloseHelp_Click(object sender, EventArgs e)
        {
            pnlHelp.Visible = false;
        }

        /// <summary>
        /// Double-clicking the help icon asks the shell to open a fixed network folder, and shows
        /// the error text if that fails.
        /// </summary>
        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(@"\\fileserver.example\projects\2015\P151091\sub2");        // folder with source code for this project 
            }
            catch (Exception x)
            {
                MessageBox.Show("Could not open folder!" + "\n\n" + x.Message, "Source folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
