/*
 * Tracks the most frequent bright colour on the primary screen. A background thread captures the
 * screen every 100 ms, AnalysisPixel samples the capture and stores the winning colour in R, G and
 * B, and Get_RGB hands those values to callers. StartScan and StopScan control the thread through
 * IsScanning and Thread.Abort, and StopScan resets the colour to black.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MysticLight_AllDevice
{
    class MonitorPixel
    {
        public const int Delay_Illumination = 100;// ms

        ThreadStart ThreadStart;
        Thread Thread;

        /// <summary>
        /// The scanning thread writes these fields and Get_RGB reads them on the caller's thread.
        /// </summary>
        byte R = 0;
        byte G = 0;
        byte B = 0;

        public bool IsScanning = false;

        public MonitorPixel()
        {
        }
        public void Get_RGB(ref byte r, ref byte g, ref byte b)
        {
            r = R;
            g = G;
            b = B;
        }

        public Bitmap AnalysisPixel(Bitmap srcBitmap)
        {
            Color tempPixel;
            int width = srcBitmap.Width;
            int height = srcBitmap.Height;
            Dictionary<Color, int> MostColor = new Dictionary<Color, int>();

            // Samples every 10th pixel of every 10th row, so a 1920×1080 screen gives 192 × 108 =
            // 20,736 samples.
            for (int y = 0; y < height; y += 10)
            {
                for (int x = 0; x < width; x += 10)
                {
                    tempPixel = srcBitmap.GetPixel(x, y);

                    // A pixel counts only if some channel is 50 or more: (60, 0, 0) is counted,
                    // while (40, 40, 40) is skipped.
                    if (tempPixel.R >= 50 || tempPixel.G >= 50 || tempPixel.B >= 50)
                    {
                        if (MostColor.ContainsKey(tempPixel))
                        {
                            MostColor[tempPixel] = MostColor[tempPixel] + 1;
                        }
                        else
                        {
                            MostColor.Add(tempPixel, 1);
                        }
                    }
                }
            }

            int temp = 0;
            foreach (int iMost in MostColor.Values)
            {
                if (iMost > temp)
                {
                    temp = iMost;
                }
            }

            // Takes the first colour in dictionary order that has the top count. If every sample
            // was dark, the dictionary is empty and R, G and B keep the previous result.
            foreach (KeyValuePair<Color, int> color in MostColor)
            {
                if (color.Value == temp)
                {
                    R = color.Key.R;
                    G = color.Key.G;
                    B = color.Key.B;
                    break;
                }
            }
            return srcBitmap;
        }

        public void Illumination()
        {
            while (IsScanning)
            {
                Bitmap map;
                Size _size;
                Graphics g;

                Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                // A new bitmap the size of the primary screen is made on each pass and disposed in
                // finally, even when the capture throws.
                map = new Bitmap(rect.Width, Screen.PrimaryScreen.Bounds.Height);

                _size = new Size(map.Width, map.Height);
                g = Graphics.FromImage(map);

                try
                {
                    g.CopyFromScreen(0, 0, 0, 0, _size);
                    AnalysisPixel(map);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // The screen cannot be captured (e.g. locked or secure desktop); skip this pass.
                }
                finally
                {
                    g.Dispose();
                    map.Dispose();
                }

                Thread.Sleep(Delay_Illumination);
            }

        }

        public void StartScan()
        {
            // Aborts any earlier scanner so that a second thread is not left writing R, G and B.
            if (Thread != null)
            {
                Thread.Abort();
            }
            ThreadStart = new ThreadStart(Illumination);
            Thread = new Thread(ThreadStart);
            // IsScanning must be true before Start, or the Illumination loop could exit on its
            // first check.
            IsScanning = true;
            Thread.Start();
        }
        public void StopScan()
        {
            if (Thread != null)
            {
                Thread.Abort();
            }
            R = 0;
            G = 0;
            B = 0;
            IsScanning = false;
        }
    }
}
