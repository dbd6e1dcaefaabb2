/*
 * Sizes and places a WPF window relative to the primary work area. TransferScreenSize sets the
 * height from a fraction of the work-area height, adjusted by a DPI-dependent factor, and derives
 * the width from an aspect ratio. TransferWindowPostion then centers the window or moves it to the
 * given coordinates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace MysticLight_Test
{
    public class CAPI
    {
        internal static void TransferScreenSize(Window In_Window,double In_Scale, double In_Ratio)
        {
            if( In_Window != null)
            {
                // The window must already have a presentation source, as it does once loaded. M11
                // is the horizontal device scale, for example 1.25 at 120 DPI; values between the
                // listed cases are kept as they are.
                var dpiScalingWidth = PresentationSource.FromVisual(In_Window).CompositionTarget.TransformToDevice.M11;

                if (dpiScalingWidth == 1.0 )
                {
                    dpiScalingWidth = 1.0;
                }
                else if (dpiScalingWidth == 1.25)
                {
                    dpiScalingWidth = 1.09;
                }
                else if (dpiScalingWidth >= 1.5)
                {
                    dpiScalingWidth = 1.18;
                }

                // Scale 改變視窗大小
                In_Window.Height = SystemParameters.WorkArea.Height * In_Scale * dpiScalingWidth;

                In_Window.Width = In_Window.Height * In_Ratio;


                // 視窗超出
                if (In_Window.Width > SystemParameters.WorkArea.Width)
                {
                    double Scale;

                    // Shrinks both sides by the same factor: with a 1280-wide work area, width
                    // 1376 becomes 1280 and height becomes 1280 / 1.47 ≈ 871.
                    Scale = SystemParameters.WorkArea.Width / In_Window.Width;

                    In_Window.Width *= Scale;

                    In_Window.Height = In_Window.Width / In_Ratio;
                }
            }
        }

        internal static void TransferWindowPostion(Window In_Window, double In_Left, double In_Top)
        {
            if( In_Window != null)
            {
                In_Window.WindowStartupLocation = WindowStartupLocation.Manual;

                // (0, 0) means center in the work area using the current ActualWidth and
                // ActualHeight, so that exact top-left position can't be requested.
                if(In_Left == 0 && In_Top == 0)
                {
                    if (!double.IsNaN(In_Window.ActualWidth) && !double.IsNaN(In_Window.ActualHeight))
                    {
                        In_Window.Left = (SystemParameters.WorkArea.Width - In_Window.ActualWidth) / 2;
                        In_Window.Top = (SystemParameters.WorkArea.Height - In_Window.ActualHeight) / 2;
                    }
                }
                else
                {
                    In_Window.Left = In_Left;
                    In_Window.Top = In_Top;
                }
            }
        }
    }
}
