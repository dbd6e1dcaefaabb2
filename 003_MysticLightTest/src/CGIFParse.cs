/*
 * Plays an animated GIF on a WPF Canvas. GifBitmapDecoder supplies each frame's bitmap, while a
 * hand walk over the raw GIF bytes reads each frame's offset, size and delay. SetGIFAnimation
 * loads the resource, and ParseGIFData walks the blocks through ParseBlockData and its helpers,
 * adding one collapsed GIFFrame per image to the canvas in file order before building a
 * DispatcherTimer. Each tick reveals the next frame and reschedules the timer for that frame's
 * delay, so the canvas child index is also the frame index. Start, Pause and Stop all drive the
 * same timer and CurFrameIndex.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Resources;
using System.IO;

namespace MysticLight_Test
{
    /// <summary>
    /// One canvas child per GIF image. Left and Top come from the image descriptor and become its
    /// Margin, DelayTime holds milliseconds from the graphic control extension, and DisposalMethod
    /// holds that extension's disposal bits.
    /// </summary>
    public class GIFFrame : System.Windows.Controls.Image
    {
        public int Left;
        public int Top;
        public int DisposalMethod;
        public int DelayTime;
    }


    public class CGIFParse
    {
        private DispatcherTimer _DispatcherTimer = null;
        private GifBitmapDecoder _GifBitmapDecoder = null;

        /// <summary>
        /// Holds the whole GIF file; CurByteIndex is the parse cursor into it, and each Parse*
        /// helper leaves the cursor on the first byte of the next block.
        /// </summary>
        private byte[] GIFDataBytes;

        private int CurByteIndex;
        /// <summary>
        /// Stays -1 unless ParseExtensionBlock reads a loop count.
        /// </summary>
        private int NumberOfLoops = -1;
        /// <summary>
        /// Used two ways: while parsing it is the index of the next decoder frame to attach, and
        /// during playback it is the next canvas child to show.
        /// </summary>
        private int CurFrameIndex;
        public int _FramesCounts;

        public double ImageWidth;
        public double ImageHeight;

        /// <summary>
        /// The frame currently being filled: a graphic control extension writes its delay here and
        /// the next image descriptor completes it, so extension data binds to the image that
        /// follows it.
        /// </summary>
        private GIFFrame GIFFrameBuffer;
        private Canvas TargetCanvas;
        private bool AutoStart;
        private bool AutoRepeat;
        /// <summary>
        /// Set by Start to force one restart even when AutoRepeat is off; it is cleared when that
        /// restart happens.
        /// </summary>
        private bool Enforce;

        /// <summary>
        /// 指定Gif的Uri，枚舉Canvas的子元素，將子元素作為幀設置到Canvas上。
        /// </summary>
        /// <param name="ResourceUri"></param>
        /// <param name="TargetCanvas"></param>
        /// <param name="AutoStart"></param>
        /// <param name="AutoRepeat"></param>
        public bool SetGIFAnimation(string ResourceUri, Canvas TargetCanvas, bool AutoStart = false, bool AutoRepeat = false)
        {
            // The URI must be one Application.GetResourceStream can resolve. The canvas should
            // hold no children yet, because frame i is later read back as Children[i]. The method
            // returns false on every path.
            CurFrameIndex = 0;

            StreamResourceInfo StreamInfo = Application.GetResourceStream(new Uri(ResourceUri));

            if (StreamInfo != null)
            {
                this.TargetCanvas = TargetCanvas;
                this.AutoStart = AutoStart;
                this.AutoRepeat = AutoRepeat;
                // The decoder supplies the frame bitmaps and the frame count; the stream is then
                // read into GIFDataBytes for the byte-level walk.
                _GifBitmapDecoder = new GifBitmapDecoder(StreamInfo.Stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                _FramesCounts = _GifBitmapDecoder.Frames.Count;

                int StreamLength = (int)StreamInfo.Stream.Length;
                if (StreamLength > 0)
                {
                    using (BinaryReader _BinaryReader = new BinaryReader(StreamInfo.Stream))
                    {
                        GIFDataBytes = _BinaryReader.ReadBytes(StreamLength);
                    }

                    StreamInfo.Stream.Close();
                    StreamInfo.Stream.Dispose();

                    // Parsing adds the frames to the canvas and creates the timer, starting it
                    // when AutoStart is set.
                    ParseGIFData();
                }
            }

            return false;
        }

        /// <summary>
        /// 獲取當前載入圖片的幀數。
        /// </summary>
        public int FramesCounts
        {
            get
            {
                // A value of -1 means no GIF has been loaded yet.
                if (_GifBitmapDecoder != null)
                {
                    return _FramesCounts;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// 手動設置GIF動態圖開始執行。
        /// </summary>
        public void Start()
        {
            if (_DispatcherTimer != null)
            {
                // Moving the index to the end makes the next tick take the restart branch, which
                // hides frames 1 onward and replays from frame 0. Enforce lets that restart happen
                // without AutoRepeat, and Stop followed by Start reschedules any pending tick with
                // the timer's current interval.
                CurFrameIndex = FramesCounts;
                Enforce = true;
                _DispatcherTimer.Stop();
                _DispatcherTimer.Start();
            }
        }

        public void Pause()
        {
            // Halts on the current frame; a later Start replays from the first frame instead of
            // resuming.
            if (_DispatcherTimer != null)
                _DispatcherTimer.Stop();
        }

        /// <summary>
        /// 手動設置GIF圖片停止。
        /// </summary>
        public void Stop()
        {
            if (_GifBitmapDecoder != null)
            {
                // Resets to the first frame: the background shows frame 0 and children 1 onward
                // are collapsed.
                TargetCanvas.Background = new ImageBrush(_GifBitmapDecoder.Frames[0]);
                for (int i = 1; i < FramesCounts; i++)
                {
                    TargetCanvas.Children[i].Visibility = Visibility.Collapsed;
                }
                if (_DispatcherTimer != null)
                    _DispatcherTimer.Stop();
            }
        }

        /// <summary>
        /// 將Gif解碼為GIF幀集合。
        /// </summary>
        /// <returns></returns>
        private bool ParseGIFData()
        {
            // The 6-byte signature must be GIF87a or GIF89a; otherwise nothing is added and false
            // is returned.
            string Header = Encoding.ASCII.GetString(GIFDataBytes, 0, 6);
            CurByteIndex = 6;

            if (Header.Equals("GIF87a") || Header.Equals("GIF89a"))
            {
                GIFFrameBuffer = new GIFFrame();

                // Reads the logical screen descriptor: a 16-bit width at bytes 6–7, the height at
                // 8–9 and packed flags at byte 10. The +7 below skips these plus the background
                // index and aspect bytes, landing on byte 13.
                ImageWidth = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex);
                ImageHeight = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 2);
                //解析頭部字符，獲取長、寬等信息
                byte _bit = GIFDataBytes[CurByteIndex + 4];
                bool HasGlobalColorTable = ((_bit & 0x80) > 0) ? true : false;
                CurByteIndex += 7;

                //需要先獲取全局色表，因為不存在或不滿足時會用到。
                if (HasGlobalColorTable)
                {
                    // The low three bits N give 2^(N+1) RGB entries of 3 bytes each; for example,
                    // N = 7 skips 256 × 3 = 768 bytes.
                    int GlobalColorTableSize = _bit & 0x07;
                    GlobalColorTableSize = (int)Math.Pow(2, GlobalColorTableSize + 1) * 3;
                    CurByteIndex += GlobalColorTableSize;
                }

                //解碼圖形塊、擴展功能塊，將成功解碼的圖片添加到Frames中
                while (CurByteIndex != -1)
                {
                    // Each call returns the start of the next block; -1 is returned only at the
                    // 0x3B trailer.
                    CurByteIndex = ParseBlockData();
                }

                // Frame 0 also serves as the canvas background, and the canvas takes its width and
                // height from the first frame's descriptor.
                TargetCanvas.Background = new ImageBrush(_GifBitmapDecoder.Frames[0]);
                TargetCanvas.Width = (TargetCanvas.Children[0] as Image).Width;
                TargetCanvas.Height = (TargetCanvas.Children[0] as Image).Height;

                CurFrameIndex = 0;
                // An interval of 0 makes the first tick fire as soon as the dispatcher reaches it,
                // so frame 0 is revealed at once.
                _DispatcherTimer = new DispatcherTimer(DispatcherPriority.Render);
                _DispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
                _DispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 0);

                if (AutoStart)
                {
                    _DispatcherTimer.Start();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 解碼一塊數據，返回解碼後下一塊數據的開始
        /// </summary>
        private int ParseBlockData()
        {
            // Dispatches on the block introducer: 0x21 starts an extension (label 0xF9 marks a
            // graphic control extension), 0x2C starts an image descriptor and 0x3B is the trailer.
            // Any other byte throws, and the exception propagates out of SetGIFAnimation.
            switch (GIFDataBytes[CurByteIndex])
            {
                case 0x21:
                    {
                        if (GIFDataBytes[CurByteIndex + 1] == 0xF9)
                        {
                            return ParseGraphicControlExtension(); //解析圖形控制擴展
                        }
                        else
                        {
                            return ParseExtensionBlock(); //解析應用擴展
                        }
                    }
                case 0x2C:
                    {
                        // ParseGraphicBlock pairs the buffer with decoder frame CurFrameIndex, so
                        // decoder frames must come in the same order as the image descriptors.
                        // Each frame starts collapsed until the timer reveals it.
                        ParseGraphicBlock(); //解析圖形塊
                        GIFFrameBuffer.Visibility = Visibility.Collapsed;
                        TargetCanvas.Children.Add(GIFFrameBuffer);
                        CurFrameIndex++;
                        GIFFrameBuffer = new GIFFrame(); //新的緩沖幀
                        return CurByteIndex;
                    }
                case 0x3B: return -1; //GIF結束
                default: throw new Exception("GIF format incorrect: missing graphic block or special-purpose block. ");
            }
        }

        /// <summary>
        /// 解碼圖形拓展
        /// </summary>
        private int ParseGraphicControlExtension()
        {
            // Layout: 0x21, 0xF9, size (4), packed byte, 16-bit delay, transparent index,
            // terminator. Bits 2–4 of the packed byte hold the disposal method, and the delay is
            // in hundredths of a second, so 5 becomes 50 ms.
            int BlockSize = GIFDataBytes[CurByteIndex + 2];
            byte packed = GIFDataBytes[CurByteIndex + 3];
            GIFFrameBuffer.DisposalMethod = (packed & 0x1C) >> 2;
            GIFFrameBuffer.DelayTime = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 4) * 10;

            // Size 4 plus introducer, label and size byte makes 7 bytes, landing on the
            // terminator; the loop skips any extra sub-blocks and the +1 steps past the zero.
            CurByteIndex += (BlockSize + 2 + 1);
            while (GIFDataBytes[CurByteIndex] != 0)
            {
                CurByteIndex += GIFDataBytes[CurByteIndex] + 1;
            }
            CurByteIndex += 1;

            return CurByteIndex;
        }

        /// <summary>
        /// 解碼圖形塊
        /// </summary>
        private int ParseGraphicBlock()
        {
            // The image descriptor is 0x2C followed by 16-bit left, top, width and height at
            // offsets 1–8, with the packed byte at offset 9.
            GIFFrameBuffer.Source = _GifBitmapDecoder.Frames[CurFrameIndex];
            GIFFrameBuffer.Left = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 1);
            GIFFrameBuffer.Top = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 3);
            GIFFrameBuffer.Width = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 5);
            GIFFrameBuffer.Height = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 7);
            GIFFrameBuffer.Margin = new Thickness(GIFFrameBuffer.Left, GIFFrameBuffer.Top, 0, 0);

            CurByteIndex += 9;
            byte packed = GIFDataBytes[CurByteIndex];
            bool HasLocalTable = ((packed & 0x80) > 0) ? true : false;
            // A local color table sits between the packed byte and the LZW minimum code size,
            // sized the same way as the global table.
            if (HasLocalTable)
            {
                int LocalColorTableSize = packed & 0x07;
                LocalColorTableSize = (int)Math.Pow(2, LocalColorTableSize + 1) * 3;
                CurByteIndex += LocalColorTableSize;
            }

            // These two steps pass the packed byte (the table is already skipped) and the LZW
            // minimum code size, reaching the length byte of the first data sub-block.
            CurByteIndex += 1;
            CurByteIndex += 1;
            //跳過圖形數據
            while (GIFDataBytes[CurByteIndex] != 0)
            {
                // Each sub-block is a length byte plus that many bytes, so a length of 255 moves
                // the cursor 256 bytes; a zero length ends the image data.
                CurByteIndex += GIFDataBytes[CurByteIndex];
                CurByteIndex += 1;
            }
            CurByteIndex += 1;

            return CurByteIndex;
        }

        /// <summary>
        /// 解碼拓展應用
        /// </summary>
        private int ParseExtensionBlock()
        {
            int BlockSize = GIFDataBytes[CurByteIndex + 2];

            // Moves past the introducer, label, size byte and fixed block (14 bytes for an 11-byte
            // application block), landing on the first sub-block's length byte.
            CurByteIndex += BlockSize + 2 + 1;

            //解碼NETSCAPE應用拓展功能，實現重複播放
            if (GIFDataBytes[CurByteIndex + 1] == 0xFF && BlockSize > 10)
            {
                string ApplicationName = Encoding.ASCII.GetString(GIFDataBytes, CurByteIndex + 3, 8);
                if (ApplicationName.Equals("NETSCAPE"))
                {
                    NumberOfLoops = BitConverter.ToUInt16(GIFDataBytes, CurByteIndex + 16);
                    //不為0時表示限制播放次數，為0時繞過計數實現無限次循環，再此直接添加1
                    if (NumberOfLoops > 0)
                    {
                        NumberOfLoops++;
                    }
                }
            }

            //跳過塊數據
            while (GIFDataBytes[CurByteIndex] != 0)
            {
                // Skips sub-blocks by their length bytes until the zero terminator, which the next
                // step passes.
                CurByteIndex += GIFDataBytes[CurByteIndex] + 1;
            }
            CurByteIndex += 1;

            return CurByteIndex;
        }

        /// <summary>
        /// 遍歷Gif動畫。
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped on every tick and restarted only when there is more to show, so
            // playback ends on the last frame unless a restart is due.
            _DispatcherTimer.Stop();
            if (CurFrameIndex < FramesCounts)
            {
                //顯示當前幀
                TargetCanvas.Children[CurFrameIndex].Visibility = Visibility.Visible;
                //根據幀設置跳至下一幀的時間
                _DispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, (TargetCanvas.Children[CurFrameIndex] as GIFFrame).DelayTime);
                // Frames stay visible once shown, so each later child is drawn over the earlier
                // ones; the interval set above is the delay of the frame just shown.
                _DispatcherTimer.Start();
                CurFrameIndex++;
            }
            else
            {
                //表示在設置為循環的情況下，重新開始遍歷。
                if (Enforce || AutoRepeat)
                {
                    Enforce = false;
                    // Frame 0 stays visible and also remains the background; hiding the rest and
                    // restarting with interval 0 replays from frame 0 at once.
                    for (int i = 1; i < FramesCounts; i++)
                    {
                        TargetCanvas.Children[i].Visibility = Visibility.Collapsed;
                    }
                    _DispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 0);
                    _DispatcherTimer.Start();
                    CurFrameIndex = 0;
                }
            }
        }

        public CGIFParse()
        { 

        }
    }

}
