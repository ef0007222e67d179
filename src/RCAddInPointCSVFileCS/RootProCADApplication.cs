/*
 * Two macro commands, registered at startup, move point markers between the active drawing and a
 * CSV file of X,Y pairs encoded in Shift_JIS. Loading parses the first two fields of each line and
 * adds one point marker per parsed line, all inside a single undo unit so the import undoes as one
 * step. Saving walks the drawing's shapes with GetNextShape, writes one line per point marker, and
 * stops early after 10,001 shapes. Both commands report their count in a message box.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using RootPro.RootProCAD;
using RootPro.RootProCAD.Command;
using RootPro.RootProCAD.Geometry;

namespace RCAddInPointCSVFileCS
{
    public sealed partial class RootProCADApplication
    {
        #region マクロコマンド

        /// <summary>
        /// The reported count covers only lines that became markers. For example, the lines
        /// "1.5,2", "" and "3,4,x" give 2 markers: the empty line is skipped and the third field is
        /// ignored.
        /// </summary>
        private void MacroCommandLoadCSVFile()
        {

            Document CurrentDocument = this.ActiveDocument;
            Drawing CurrentDrawing = CurrentDocument.CurrentDrawing;

            OpenFileDialog of = new OpenFileDialog();
            of.InitialDirectory = "";
            of.Filter =
            "CSV files (*.csv)|*.csv|" +
            "All files (*.*)|*.*";
            of.FilterIndex = 1;
            of.RestoreDirectory = true;

            // Cancelling returns before the file is opened or the undo unit begins, so there is
            // nothing to close or end.
            if (of.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string FilePath = of.FileName;

            System.IO.StreamReader sr =
            new System.IO.StreamReader(FilePath, System.Text.Encoding.GetEncoding("Shift_JIS"));

            string SRLine = "";
            Int32 SRLineCount = 0;

            // The unit begins just before the try, so every path past this point reaches
            // EndUndoUnit.
            CurrentDocument.UndoManager.BeginUndoUnit();

            // A line with fewer than two comma-separated fields, such as an empty line, is skipped;
            // a non-numeric field makes double.Parse throw, and the reader is still closed and the
            // undo unit still ended.
            try
            {
                while ((SRLine = sr.ReadLine()) != null)
                {
                    string[] array = SRLine.Split(new Char[] { ',' });
                    if (array.Length < 2)
                    {
                        continue;
                    }

                    // For example, "1.5,2" becomes the point (1.5, 2.0). With the invariant
                    // culture, "1,5" is not read as 1.5, because Split has already cut it into two
                    // fields.
                    Point2d Point = Geometry.CreatePoint(double.Parse(array[0], CultureInfo.InvariantCulture), double.Parse(array[1], CultureInfo.InvariantCulture));

                    CurrentDrawing.Shapes.AddPointMarker(Point);

                    SRLineCount = SRLineCount + 1;

                }
            }
            finally
            {
                sr.Close();

                CurrentDocument.UndoManager.EndUndoUnit();
            }

            System.Windows.Forms.MessageBox.Show(SRLineCount + " 個の点図形を作成しました");

        }

        private void MacroCommandSaveCSVFile()
        {
            Document CurrentDocument = this.ActiveDocument;
            Drawing CurrentDrawing = CurrentDocument.CurrentDrawing;

            Shape TargetShape = null;
            // Passing null returns the first shape; the walk then continues from each returned
            // shape.
            TargetShape = CurrentDrawing.Shapes.GetNextShape(TargetShape);

            string StreamWriterString = "";
            int WriteCount = 0;

            SaveFileDialog sf = new SaveFileDialog();
            sf.InitialDirectory = "";
            sf.FileName = "point_output.csv";
            sf.Filter =
            "CSV files (*.csv)|*.csv|" +
            "All files (*.*)|*.*";
            sf.Title = "保存先のファイルを選択してください";
            sf.FilterIndex = 1;
            sf.RestoreDirectory = true;

            if (sf.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string FilePath = sf.FileName;

            // Passing false overwrites an existing file instead of appending to it.
            System.IO.StreamWriter sw =
                new System.IO.StreamWriter(FilePath, false, System.Text.Encoding.GetEncoding("Shift_JIS"));

            int SearchShapeCount = 0;
            while (TargetShape != null)
            {
                // Shapes are matched by runtime type name. Other shapes still count toward the
                // search limit but are not written.
                if (TargetShape.GetType().Name == "PointMarkerShapeClass")
                {
                    PointMarkerShape PointM = (PointMarkerShape)TargetShape;

                    // Values use the invariant culture, so the decimal separator is always a point
                    // and never the field separator.
                    StreamWriterString = PointM.Point.X.ToString(CultureInfo.InvariantCulture) + "," + PointM.Point.Y.ToString(CultureInfo.InvariantCulture) + "\r\n";
                    sw.Write(StreamWriterString);
                    WriteCount = WriteCount + 1;

                }

                // Every visited shape counts, so the loop breaks after the 10,001st shape.
                SearchShapeCount = SearchShapeCount + 1;

                // 今回は最大値を 1 万としましたが、ドキュメント管理の仕方によっては、これ以上の図形が同時に存在することがありますので、整合性は各自でご判断ください。
                if (SearchShapeCount > 10000)
                {
                    break;
                }

                // Lets the UI process messages during a long walk over shapes.
                System.Windows.Forms.Application.DoEvents();

                TargetShape = CurrentDrawing.Shapes.GetNextShape(TargetShape);
            }
            // Closing flushes the buffered text to the file before the count is shown.
            sw.Close();

            System.Windows.Forms.MessageBox.Show(WriteCount + " 個の点座標を書き込みしました");
        }

        #endregion
   }
}
