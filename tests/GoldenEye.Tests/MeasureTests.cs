/*
 * Drives the measuring form end to end inside the test process. A two-tone bitmap is dropped on
 * the original panel, a drag on the picture box selects an ellipse, and a histogram click or a
 * right click sets the threshold. The helpers raise each control's own events through App, so
 * every step runs on the form's thread in the order a user takes. Later steps rely on the state
 * that earlier ones leave in fields such as _Selection and _Threshold. Share recomputes the
 * expected percentage from the selection alone, apart from the program's own count.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GoldenEye.Tests
{
    public class MeasureTests
    {
        // The micrograph: 400 x 300 pixels, grey 60 left of x = 200 and grey 200 from there on,
        // which the program reads as 59 and 199. It is shown 1.5 times as large, in a 600 x 450 box.
        private static string Images(App app)
        {
            // Creates, or reuses, the images folder inside the app's folder and returns its full
            // path; Drop writes there and the save test counts its files.
            return Directory.CreateDirectory(Path.Combine(app.Folder, "images")).FullName;
        }

        private static void Drop(App app)
        {
            // The file name and format matter later: Save names its output after bond and keeps
            // the BMP format.
            string path = Path.Combine(Images(app), "bond.bmp");
            using (Bitmap bond = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bond))
                {
                    g.Clear(Color.FromArgb(60, 60, 60));
                    // Columns 200 to 399 become grey 200 and 0 to 199 stay grey 60, so x >= 200 is
                    // what Share counts as bright.
                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), 200, 0, 200, 300);
                }
                bond.Save(path, ImageFormat.Bmp);
            }
            // The drop is raised straight on the panel, with the path in FileDrop form, as a file
            // dragged onto it arrives.
            app.Do(() => App.Raise(app.Get<Panel>("pnlOriginal"), "OnDragDrop", Files(path)));
        }

        // A left drag from the image's centre (200, 150) to (240, 190).
        private static void DragSelection(App app)
        {
            app.Do(() =>
            {
                PictureBox box = app.Get<PictureBox>("pboxOriginal");
                // Box coordinates are image coordinates times 1.5: (300, 225) is image (200, 150),
                // the centre.
                App.Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, 225, 0));
                // The cursor is moved to the same end point as the event, so the end is the same
                // whichever of the two the form reads.
                Cursor.Position = box.PointToScreen(new Point(360, 285));
                App.Raise(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 360, 285, 0));
            });
        }

        private static void Measure(App app)
        {
            // The order matters: the selection needs a loaded image, and the histogram click needs
            // the histogram that the selection draws.
            Drop(app);
            DragSelection(app);
            ClickHistogram(app);
        }

        private static void ClickHistogram(App app)
        {
            app.Do(() =>
            {
                PictureBox histogram = app.Get<PictureBox>("pboxHist");
                // The click is at half the histogram's width, 10 pixels from the top; the tests
                // rely only on the threshold it sets falling between 59 and 199, which they check
                // through the result colours.
                App.Raise(histogram, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, histogram.Width / 2, 10, 0));
            });
        }

        private static void RightClick(App app, string box, int x, int y)
        {
            // A right button press rather than a drag; x and y are in the box's coordinates, so
            // 300, 225 means image (200, 150).
            app.Do(() => App.Raise(app.Get<PictureBox>(box), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, x, y, 0)));
        }

        private static DragEventArgs Files(params string[] paths)
        {
            // Effect starts as None, so a handler that rejects the drag leaves it there, and the
            // enter test reads it back.
            return new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
        }

        // The percentage of the selected pixels that lie in the grey 200 half.
        private static double Share(App app)
        {
            Selection selection = app.Get<Selection>("_Selection");
            int all = 0, bright = 0;
            // Walks the selection's bounding box with x2 and y2 excluded and counts only the
            // points IsInEllipse accepts; for example, 42 bright out of 80 inside gives 52.5.
            for (int x = selection.x1; x < selection.x2; x++)
                for (int y = selection.y1; y < selection.y2; y++)
                    if (selection.IsInEllipse(new Point(x, y)))
                    {
                        all++;
                        bright += x >= 200 ? 1 : 0;
                    }
            // Rounded to one decimal to match the {0:0.0} text that the label shows.
            return Math.Round(100.0 * bright / all, 1);
        }

        private static int ResultPixel(App app, int x, int y)
        {
            // Reads the shown bitmap in image coordinates and compares whole ARGB values, so alpha
            // counts too.
            return ((Bitmap)app.Get<PictureBox>("pboxResult").Image).GetPixel(x, y).ToArgb();
        }

        /// <summary>
        /// DragEnter accepts exactly one file ending in .jpg or .bmp, in any letter case, and
        /// rejects other types and multiple files; a drop then shows the 400 x 300 image enlarged
        /// 1.5 times to 600 x 450.
        /// </summary>
        [Fact]
        public void Drop_TakesOneJpgOrBmp_AndShowsItScaled()
        {
            using (App app = new App())
            {
                Panel panel = app.Get<Panel>("pnlOriginal");
                // Each call builds new event args and returns the Effect that the form's handler
                // left in them.
                Func<string[], DragDropEffects> enter = paths =>
                {
                    DragEventArgs e = Files(paths);
                    app.Do(() => App.Raise(panel, "OnDragEnter", e));
                    return e.Effect;
                };
                Assert.Equal(DragDropEffects.All, enter(new[] { "bond.jpg" }));
                Assert.Equal(DragDropEffects.All, enter(new[] { "bond.BMP" }));
                Assert.Equal(DragDropEffects.None, enter(new[] { "bond.png" }));
                Assert.Equal(DragDropEffects.None, enter(new[] { "bond.bmp", "wire.bmp" }));
                Drop(app);
                PictureBox box = app.Get<PictureBox>("pboxOriginal");
                Assert.True(box.Visible);
                Assert.Equal(new Size(400, 300), box.Image.Size);
                Assert.Equal(new Size(600, 450), box.Size);
            }
        }

        /// <summary>
        /// After the drag the selection is centred on the image centre, the result shows the
        /// original inside and the panel colour outside, and the histogram holds only the two grey
        /// levels.
        /// </summary>
        [Fact]
        public void DragFromCentre_SelectsEllipse_ShowsRegionAndHistogram()
        {
            using (App app = new App())
            {
                Drop(app);
                DragSelection(app);
                Selection selection = app.Get<Selection>("_Selection");
                Assert.Equal(new Point(200, 150), selection.Center);
                Assert.True(selection.IsInEllipse(new Point(240, 190)));           // the ellipse runs through the drag's end
                Assert.False(selection.IsInEllipse(new Point(245, 195)));
                // Image (190, 150) lies inside the ellipse on the dark half, so before any
                // threshold the result keeps the original grey.
                Assert.Equal(Color.FromArgb(60, 60, 60).ToArgb(), ResultPixel(app, 190, 150));
                Assert.Equal(app.Get<Panel>("pnlResult").BackColor.ToArgb(), ResultPixel(app, 5, 5));
                int[] occurences = app.Get<int[]>("_Occurences");
                Assert.True(occurences[59] > 0 && occurences[199] > 0);
                // Every counted pixel is 59 or 199, the two tones as the program reads them.
                Assert.Equal(occurences.Sum(), occurences[59] + occurences[199]);
                Assert.NotNull(app.Get<PictureBox>("pboxHist").Image);
            }
        }

        /// <summary>
        /// A histogram click sets a threshold between the tones: bright pixels turn lime, dark ones
        /// red, and the label gives the bright share in its Cu-Al form.
        /// </summary>
        [Fact]
        public void HistogramClick_SetsThreshold_AndShowsCuAlIMC()
        {
            using (App app = new App())
            {
                Measure(app);
                // The label must equal Share, so the program has to count the same ellipse pixels
                // the test does.
                Assert.Equal(string.Format("Cu-Al: IMC {0:0.0}%", Share(app)), app.Get<Label>("lblPercentAbove").Text);
                Assert.Equal(Color.Lime.ToArgb(), ResultPixel(app, 220, 150));
                Assert.Equal(Color.Red.ToArgb(), ResultPixel(app, 180, 150));
            }
        }

        /// <summary>
        /// A right click averages a 7 x 7 patch around the picked point, and it counts only when
        /// the point lies inside the selection.
        /// </summary>
        [Fact]
        public void RightClick_PicksMeanGreyInsideSelectionOnly()
        {
            using (App app = new App())
            {
                Drop(app);
                DragSelection(app);
                RightClick(app, "pboxOriginal", 3, 3);                            // outside the ellipse
                Assert.Equal(-1, app.Get<int>("_Threshold"));
                RightClick(app, "pboxOriginal", 300, 225);                        // 7 x 7 around (200, 150): 3 columns of 59, 4 of 199
                // (3 * 59 + 4 * 199) / 7 = 973 / 7 = 139, the threshold the pick must set.
                Assert.Equal((int)Math.Round((3 * 59 + 4 * 199) / 7.0), app.Get<int>("_Threshold"));
                Assert.Equal(string.Format("Cu-Al: IMC {0:0.0}%", Share(app)), app.Get<Label>("lblPercentAbove").Text);
                RightClick(app, "pboxResult", 315, 225);                          // the result picks only while no threshold is set
                // Still 139, left by the pick on the original.
                Assert.Equal(139, app.Get<int>("_Threshold"));
            }
        }

        /// <summary>
        /// Switching to Au-Al inverts the colours and reports the complement; a Share of 52.3 would
        /// read Au-Al: IMC 47.7%.
        /// </summary>
        [Fact]
        public void AuAl_SwapsColours_AndShowsTheRest()
        {
            using (App app = new App())
            {
                Measure(app);
                app.Do(() => app.Get<RadioButton>("rbtnAuAl").PerformClick());
                Assert.Equal(string.Format("Au-Al: IMC {0:0.0}%", 100.0 - Share(app)), app.Get<Label>("lblPercentAbove").Text);
                Assert.Equal(Color.Red.ToArgb(), ResultPixel(app, 220, 150));
                Assert.Equal(Color.Lime.ToArgb(), ResultPixel(app, 180, 150));
            }
        }

        /// <summary>
        /// After a measure, image point (5, 5) outside the ellipse shows the original's grey 60;
        /// clicking the check box turns it black.
        /// </summary>
        [Fact]
        public void Background_IsTheOriginal_OrBlack()
        {
            using (App app = new App())
            {
                Measure(app);
                Assert.Equal(Color.FromArgb(60, 60, 60).ToArgb(), ResultPixel(app, 5, 5));
                // CheckBox.OnClick toggles Checked when AutoCheck is on, as a real click does.
                app.Do(() => App.Raise(app.Get<CheckBox>("cboxOriginalInBG"), "OnClick", EventArgs.Empty));
                Assert.Equal(Color.Black.ToArgb(), ResultPixel(app, 5, 5));
            }
        }

        /// <summary>
        /// Save writes nothing until both a selection and a threshold exist; then a file appears
        /// beside the original, named with the share and in the original's format.
        /// </summary>
        [Fact]
        public void Save_WritesBesideTheOriginal_OnceThresholdIsSet()
        {
            using (App app = new App())
            {
                Action save = () => app.Do(() => app.Get<Button>("btnSave").PerformClick());
                Drop(app);
                save();                                                         // no selection yet
                DragSelection(app);
                save();                                                         // no threshold yet
                // Only bond.bmp so far: the two early saves wrote nothing.
                Assert.Single(Directory.GetFiles(Images(app)));
                ClickHistogram(app);
                save();
                // The {0:00} format rounds the share to a whole number, so a share of 52.3 gives
                // bond_C52.bmp.
                string saved = string.Format("bond_C{0:00}.bmp", Share(app));
                using (Image image = Image.FromFile(Path.Combine(Images(app), saved)))
                    Assert.Equal(ImageFormat.Bmp, image.RawFormat);             // in the original's format
                Assert.Equal("Saved as " + saved, app.Get<Label>("lblSavedAs").Text);
            }
        }
    }
}
