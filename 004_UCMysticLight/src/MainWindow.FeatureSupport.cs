/*
 * Decides which optional controls the window shows for the part at CurrentPartIndex in
 * CLEDParser.List_PartItem and its style at CurrentStyleIndex: the palette's selection 4, the
 * multi-color swatches, the B926 multi-color panel and the cycle-number box. Each check reads the
 * part's first Chipest entry and then branches on style, show name, main device or device name.
 * The multi-color checks and the swatch click handler share Array_MultiColorValue, listMultiColors
 * and CurrentMultiColorsIndex. The cycle-number handlers keep that box to digits in the range
 * 1..200. WMI handlers reload LED data on a registry event, and on USB insertion or removal they
 * queue button, zone and sync-thread updates onto the UI dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Management;
using System.Collections.Generic;
using MLModule;
using Microsoft.Win32;

namespace UC_Mystic_Light
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : UserControl
    {
        // 檢查當前電子零件有無支援方向
        public void CheckSupportDirection()
        {
            // Hides the direction canvas for every part, without reading any chip or style, so
            // every call gives the same result.
            canDire.Visibility = Visibility.Hidden;
        }
        // 檢查當前電子零件有無支援彩虹選擇器
        public void CheckSupportRainbowSelect()
        {
            // bRainbowSelect gates the whole check: when it is false, selection 4 is turned off at
            // the else branch whatever the chip; when it is true, the first Chipest entry of the
            // current part picks the rule.
            if (bRainbowSelect)
            {
                // Only Chipest[0] is examined. Chips with no case here, and the three empty cases
                // just below, leave selection 4 of ColorPalette in whatever state an earlier call
                // left it.
                switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0])
                {
                    // BloodyRGB, XPG_KB and Mambo_KB take no action, so the palette keeps its
                    // previous selection-4 state for these parts.
                    case EnumChipest.BloodyRGB:
                        break;
                    case EnumChipest.XPG_KB:
                        break;
                    case EnumChipest.Mambo_KB:
                        break;
                    case EnumChipest.Mystic_RGBExtPro:
                        // For this chip, a part whose ShowName contains "Front" always has
                        // selection 4 disabled. Any other part enables it only for the five styles
                        // in the inner switch.
                        if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ShowName.IndexOf("Front") > -1)
                            ColorPalette.SetSelectionEnable(4, false);
                        else
                        {
                            // Style is indexed by CurrentStyleIndex, so that index must lie inside
                            // the current part's Style list before any of these checks run.
                            switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                            {
                                case EnumStyle.Glint:
                                case EnumStyle.CircleWater:
                                case EnumStyle.Twinkle:
                                case EnumStyle.Flashing:
                                case EnumStyle.Blast:
                                    ColorPalette.SetSelectionEnable(4, true);
                                    break;
                                default:
                                    ColorPalette.SetSelectionEnable(4, false);
                                    break;
                            }
                        }
                        break;
                    case EnumChipest.Mystic_RGBExtLED:
                    case EnumChipest.Mystic_RGBStackLight:
                        // Both chip kinds share one whitelist of five styles. For example, a
                        // Mystic_RGBExtLED part in RGB_Music enables selection 4, while the same
                        // part in Breathing disables it.
                        switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                        {
                            case EnumStyle.RGB_Wave:
                            case EnumStyle.RGB_VoiceSync:
                            case EnumStyle.RGB_HeartBeat:
                            case EnumStyle.RGB_Music:
                            case EnumStyle.RGB_Glint:
                                ColorPalette.SetSelectionEnable(4, true);
                                break;
                            default:
                                ColorPalette.SetSelectionEnable(4, false);
                                break;
                        }
                        break;
                    case EnumChipest.Mystic_2Zone1LED:
                        // Mystic_2Zone1LED uses its own five-style whitelist. Every style not
                        // listed, including Glint, falls to the default branch and disables
                        // selection 4.
                        switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                        {
                            case EnumStyle.Breathing:
                            case EnumStyle.Marquees:
                            case EnumStyle.Rainbow_Ring:
                            case EnumStyle.Brick:
                            case EnumStyle.Strobe:
                                ColorPalette.SetSelectionEnable(4, true);
                                break;
                            default:
                                ColorPalette.SetSelectionEnable(4, false);
                                break;
                        }
                        break;
                    case EnumChipest.Mystic_2Zone1LED_LR:
                    case EnumChipest.Selene_Twinkle_LR:
                        // The two LR chips share an eight-style whitelist that includes MultiColor
                        // and RGB_Wave, neither of which enables selection 4 for the plain
                        // Mystic_2Zone1LED chip.
                        switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                        {
                            case EnumStyle.Breathing:
                            case EnumStyle.Marquees:
                            case EnumStyle.Rainbow_Ring:
                            case EnumStyle.RGB_Wave:
                            case EnumStyle.RGB_Music:
                            case EnumStyle.Flow:
                            case EnumStyle.Double_Flash:
                            case EnumStyle.MultiColor:
                                ColorPalette.SetSelectionEnable(4, true);
                                break;
                            default:
                                ColorPalette.SetSelectionEnable(4, false);
                                break;
                        }
                        break;
                    case EnumChipest.Selene_Twinkle:
                        // Selene_Twinkle has the longest whitelist, ten styles, including Stack,
                        // Wave and ControlledByLED_Info.
                        switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                        {
                            case EnumStyle.Breathing:
                            case EnumStyle.Marquees:
                            case EnumStyle.Rainbow_Ring:
                            case EnumStyle.RGB_HeartBeat:
                            case EnumStyle.RGB_Music:
                            case EnumStyle.Stack:
                            case EnumStyle.Flow:
                            case EnumStyle.Double_Flash:
                            case EnumStyle.Wave:
                            case EnumStyle.ControlledByLED_Info:
                                ColorPalette.SetSelectionEnable(4, true);
                                break;
                            default:
                                ColorPalette.SetSelectionEnable(4, false);
                                break;
                        }
                        break;
                }
            }
            else
            {
                // With bRainbowSelect false, selection 4 is disabled for every chip, including the
                // ones whose case above takes no action.
                ColorPalette.SetSelectionEnable(4, false);
            }
        }
        // 檢查當前電子零件有無支援多彩
        public void CheckSupportMultiColors()
        {
            // The first switch loads the 12 swatch colors, but only for the four multi-color
            // chips, and it does so before the second switch decides visibility. Other chips leave
            // Array_MultiColorValue and the swatch fills untouched.
            switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0])
            {
                case EnumChipest.Mystic_2Zone1LED:
                case EnumChipest.Mystic_2Zone1LED_LR:
                case EnumChipest.Selene_Twinkle:
                case EnumChipest.Selene_Twinkle_LR:
                    // The registry value name is "MultiColors" followed by ExtendParameter1[1] of
                    // the current part, so parts with different values there keep separate color
                    // sets. When GetRegKey returns an empty string, all 12 swatches are reset
                    // instead of parsed.
                    if (MainData.GetRegKey("LED", "MultiColors" + MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ExtendParameter1[1].ToString()) == "")
                        for (int i = 0; i < 12; i++)
                        {
                            // Each entry gets a fresh 3-byte array in R,G,B order, the same order
                            // Color.FromRgb takes, so the default fill is pure red.
                            Array_MultiColorValue[i] = new byte[] { 255, 0, 0 };
                            listMultiColors[i].Fill = new SolidColorBrush(Color.FromRgb(Array_MultiColorValue[i][0],
                                Array_MultiColorValue[i][1], Array_MultiColorValue[i][2]));
                        }
                    else
                    {
                        // The stored text is a flat comma-separated list read three at a time:
                        // swatch i uses values[3i], values[3i+1] and values[3i+2], so swatch 2
                        // takes indices 6, 7 and 8. At least 36 numbers, each 0..255, are needed,
                        // otherwise indexing or Convert.ToByte throws.
                        string[] values = MainData.GetRegKey("LED", "MultiColors" +
                            MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ExtendParameter1[1].ToString()).Split(',');
                        for (int i = 0; i < 12; i++)
                        {
                            // The parsed bytes go into Array_MultiColorValue and the same bytes
                            // paint the swatch, so the stored model and the visible fill agree.
                            Array_MultiColorValue[i] = new byte[] { Convert.ToByte(values[i * 3]), Convert.ToByte(values[i * 3 + 1]), Convert.ToByte(values[i * 3 + 2]) };
                            listMultiColors[i].Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(values[i * 3]),
                                Convert.ToByte(values[i * 3 + 1]), Convert.ToByte(values[i * 3 + 2])));
                        }
                    }
                    break;
                default:
                    break;
            }
            // The second switch decides which swatches are shown. For chips outside the four
            // listed, canMultiColors keeps its current visibility.
            switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0])
            {
                case EnumChipest.Mystic_2Zone1LED:
                    switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                    {
                        case EnumStyle.Glint:
                        case EnumStyle.Twinkle:
                            // Glint and Twinkle show all 12 swatches only for these four
                            // MainDevice values. Any other main device hides the panel for those
                            // styles.
                            if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].MainDevice == "10DE1E0737171462" ||
                                MLModule.CLEDParser.List_PartItem[CurrentPartIndex].MainDevice == "10DE1E0737191462" ||
                                MLModule.CLEDParser.List_PartItem[CurrentPartIndex].MainDevice == "10DE1E8737281462" ||
                                MLModule.CLEDParser.List_PartItem[CurrentPartIndex].MainDevice == "10DE1E87372A1462")
                            {
                                // Writes "12" to MultiNumber under the LED key every time this
                                // branch runs, before the labels and swatches are shown.
                                MainData.SetRegKey("LED", "MultiNumber", "12", RegistryValueKind.String);
                                canMultiColors.Visibility = Visibility.Visible;
                                // Clears every swatch border so that only one can look selected.
                                // The lines after the loop then outline the first swatch and set
                                // CurrentMultiColorsIndex to 0, which is the index the click
                                // handler would give for that swatch.
                                for (int i = 0; i < listMultiColors.Count; i++)
                                {
                                    listMultiColorLabels[i].Visibility = Visibility.Visible;
                                    listMultiColors[i].Visibility = Visibility.Visible;
                                    listMultiColors[i].Stroke = Brushes.Transparent;
                                    listMultiColors[i].StrokeThickness = 0;
                                }
                                MultiColor0.Stroke = Brushes.White;
                                MultiColor0.StrokeThickness = 3;
                                CurrentMultiColorsIndex = 0;
                            }
                            else
                                canMultiColors.Visibility = Visibility.Hidden;
                            break;
                        // Transition shows only the first two swatches, C0 and C1. All swatches
                        // are hidden first and those two are shown again, so swatches left visible
                        // by an earlier style do not linger.
                        case EnumStyle.Transition:
                            canMultiColors.Visibility = Visibility.Visible;
                            for (int i = 0; i < listMultiColors.Count; i++)
                            {
                                listMultiColorLabels[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Stroke = Brushes.Transparent;
                                listMultiColors[i].StrokeThickness = 0;
                            }
                            lblC0.Visibility = Visibility.Visible;
                            lblC1.Visibility = Visibility.Visible;
                            MultiColor0.Visibility = Visibility.Visible;
                            MultiColor1.Visibility = Visibility.Visible;
                            MultiColor0.Stroke = Brushes.White;
                            MultiColor0.StrokeThickness = 3;
                            CurrentMultiColorsIndex = 0;
                            break;
                        default:
                            canMultiColors.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                case EnumChipest.Mystic_2Zone1LED_LR:
                    // On the LR chip, Glint and Twinkle reach the default branch and hide the
                    // panel. Only Transition and MultiColor show swatches.
                    switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                    {
                        case EnumStyle.Transition:
                            canMultiColors.Visibility = Visibility.Visible;
                            for (int i = 0; i < listMultiColors.Count; i++)
                            {
                                listMultiColorLabels[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Stroke = Brushes.Transparent;
                                listMultiColors[i].StrokeThickness = 0;
                            }
                            lblC0.Visibility = Visibility.Visible;
                            lblC1.Visibility = Visibility.Visible;
                            MultiColor0.Visibility = Visibility.Visible;
                            MultiColor1.Visibility = Visibility.Visible;
                            MultiColor0.Stroke = Brushes.White;
                            MultiColor0.StrokeThickness = 3;
                            CurrentMultiColorsIndex = 0;
                            break;
                        case EnumStyle.MultiColor:
                            // MultiColor shows four swatches, C0 to C3, but only for parts whose
                            // ShowName contains "Front". Other parts in this style hide the panel.
                            if (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].ShowName.IndexOf("Front") > -1)
                            {
                                canMultiColors.Visibility = Visibility.Visible;
                                for (int i = 0; i < listMultiColors.Count; i++)
                                {
                                    listMultiColorLabels[i].Visibility = Visibility.Hidden;
                                    listMultiColors[i].Visibility = Visibility.Hidden;
                                    listMultiColors[i].Stroke = Brushes.Transparent;
                                    listMultiColors[i].StrokeThickness = 0;
                                }
                                lblC0.Visibility = Visibility.Visible;
                                lblC1.Visibility = Visibility.Visible;
                                lblC2.Visibility = Visibility.Visible;
                                lblC3.Visibility = Visibility.Visible;
                                MultiColor0.Visibility = Visibility.Visible;
                                MultiColor1.Visibility = Visibility.Visible;
                                MultiColor2.Visibility = Visibility.Visible;
                                MultiColor3.Visibility = Visibility.Visible;
                                MultiColor0.Stroke = Brushes.White;
                                MultiColor0.StrokeThickness = 3;
                                CurrentMultiColorsIndex = 0;
                            }
                            else
                                canMultiColors.Visibility = Visibility.Hidden;
                            break;
                        default:
                            canMultiColors.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                case EnumChipest.Selene_Twinkle:
                    // Selene_Twinkle shows swatches for Transition only, using the same two-swatch
                    // layout as the other chips.
                    switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                    {
                        case EnumStyle.Transition:
                            canMultiColors.Visibility = Visibility.Visible;
                            for (int i = 0; i < listMultiColors.Count; i++)
                            {
                                listMultiColorLabels[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Stroke = Brushes.Transparent;
                                listMultiColors[i].StrokeThickness = 0;
                            }
                            lblC0.Visibility = Visibility.Visible;
                            lblC1.Visibility = Visibility.Visible;
                            MultiColor0.Visibility = Visibility.Visible;
                            MultiColor1.Visibility = Visibility.Visible;
                            MultiColor0.Stroke = Brushes.White;
                            MultiColor0.StrokeThickness = 3;
                            CurrentMultiColorsIndex = 0;
                            break;
                        default:
                            canMultiColors.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                case EnumChipest.Selene_Twinkle_LR:
                    // Selene_Twinkle_LR follows the same rule: a two-swatch Transition layout, and
                    // a hidden panel for every other style.
                    switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                    {
                        case EnumStyle.Transition:
                            canMultiColors.Visibility = Visibility.Visible;
                            for (int i = 0; i < listMultiColors.Count; i++)
                            {
                                listMultiColorLabels[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Visibility = Visibility.Hidden;
                                listMultiColors[i].Stroke = Brushes.Transparent;
                                listMultiColors[i].StrokeThickness = 0;
                            }
                            lblC0.Visibility = Visibility.Visible;
                            lblC1.Visibility = Visibility.Visible;
                            MultiColor0.Visibility = Visibility.Visible;
                            MultiColor1.Visibility = Visibility.Visible;
                            MultiColor0.Stroke = Brushes.White;
                            MultiColor0.StrokeThickness = 3;
                            CurrentMultiColorsIndex = 0;
                            break;
                        default:
                            canMultiColors.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Click handler shared by the swatch Paths. It removes every border, outlines the clicked
        /// swatch in white and records its position from its name.
        /// </summary>
        private void MultiColors_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            for (int i = 0; i < listMultiColors.Count; i++)
            {
                listMultiColors[i].Stroke = Brushes.Transparent;
                listMultiColors[i].StrokeThickness = 0;
            }
            (sender as System.Windows.Shapes.Path).Stroke = Brushes.White;
            (sender as System.Windows.Shapes.Path).StrokeThickness = 3;
            // The index is the text after the first 10 characters of the Path's Name, which is the
            // length of "MultiColor". So "MultiColor3" gives 3 and "MultiColor11" gives 11. The
            // sender must be a Path named this way, or the conversion throws.
            CurrentMultiColorsIndex = Convert.ToInt32((sender as System.Windows.Shapes.Path).Name.Substring(10));
        }

        // 檢查當前電子零件有無支援B926多彩
        public void CheckSupportB926MultiColors()
        {
            // Shows canB926MultiColors only for a Mambo_B926 part in Tone or Glint style. Every
            // other style and every other chip hides it.
            switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0])
            {
                case EnumChipest.Mambo_B926:
                    switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
                    {
                        case EnumStyle.Tone:
                        case EnumStyle.Glint:
                            canB926MultiColors.Visibility = Visibility.Visible;
                            // If the first child button is not in its select-all state, it is
                            // checked and set active, so that a selected entry exists whose color
                            // the palette then displays.
                            if (!(canB926MultiColors.Children[0] as UserControl_DeviceBTN).bSelectAll)
                            {
                                (canB926MultiColors.Children[0] as UserControl_DeviceBTN).PartName.IsChecked = true;
                                (canB926MultiColors.Children[0] as UserControl_DeviceBTN).SetState(true);
                            }
                            // The first button's PartName.Tag holds comma-separated R,G,B text
                            // that is copied into the palette's three text boxes. For example, a
                            // Tag of "10,20,30" sets R to 10, G to 20 and B to 30. At least three
                            // entries are required.
                            string[] tags = (canB926MultiColors.Children[0] as UserControl_DeviceBTN).PartName.Tag.ToString().Split(',');
                            ColorPalette.Text_ColorR.Text = tags[0].ToString();
                            ColorPalette.Text_ColorG.Text = tags[1].ToString();
                            ColorPalette.Text_ColorB.Text = tags[2].ToString();
                            break;
                        default:
                            canB926MultiColors.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                default:
                    canB926MultiColors.Visibility = Visibility.Hidden;
                    break;
            }
        }

        // 檢查當前電子零件有無支援CYCLE
        public void CheckSupportCycleNumber()
        {
            // The cycle box is visible only for Mystic_2Zone1LED_Secondary parts whose first
            // DeviceName is one of the two RAM names listed. Every other combination hides it.
            switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0])
            {
                case EnumChipest.Mystic_2Zone1LED_Secondary:
                    switch (MLModule.CLEDParser.List_PartItem[CurrentPartIndex].DeviceName[0])
                    {
                        case EnumDeviceName.CorsairRAM:
                        case EnumDeviceName.G_SKILLRAM:
                            canCycleNumber.Visibility = Visibility.Visible;
                            break;
                        default:
                            canCycleNumber.Visibility = Visibility.Hidden;
                            break;
                    }
                    break;
                default:
                    canCycleNumber.Visibility = Visibility.Hidden;
                    break;
            }
        }

        /// <summary>
        /// Filters keys before the TextBox sees them. Top-row digits, numpad digits, Back, Delete,
        /// Left and Right pass through; any other key is marked Handled and is dropped.
        /// </summary>
        private void tbxCycleNumber_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!((e.Key >= Key.D0) && (e.Key <= Key.D9)))
            {
                if (!((e.Key >= Key.NumPad0) && (e.Key <= Key.NumPad9)))
                {
                    if ((e.Key != Key.Back) && (e.Key != Key.Delete) && (e.Key != Key.Left) && (e.Key != Key.Right))
                        e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Clamps any parsed number into 1..200 by rewriting Text: typing 250 becomes "200" and 0
        /// becomes "1". Rewriting raises TextChanged again, but the new value is already in range,
        /// so nothing changes on the second pass.
        /// </summary>
        private void tbxCycleNumber_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            Int32 value;
            // Text that does not parse, such as an empty box, is left alone here; the lost-focus
            // handler fills in a value.
            if (Int32.TryParse((sender as TextBox).Text, out value))
            {
                if (value > 200)
                {
                    value = 200;
                    (sender as TextBox).Text = "200";
                }
                if (value < 1)
                {
                    value = 1;
                    (sender as TextBox).Text = "1";
                }
            }
        }

        /// <summary>
        /// When focus leaves, empty or whitespace-only text becomes "1", so the box does not keep a
        /// blank value once the user moves on.
        /// </summary>
        private void tbxCycleNumber_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace((sender as TextBox).Text))
                (sender as TextBox).Text = "1";
        }
        /// <summary>
        /// Handler for a WMI registry event. It logs its name to the console and reloads CLEDParser
        /// data directly, without going through the dispatcher as the USB handler does.
        /// </summary>
        internal void RegEvent_LEDWatcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            Console.WriteLine("RegEvent_LEDWatcher_EventArrived");
            MLModule.CLEDParser.LoadData();
        }

        // USB DEVICE 事件監測
        internal void USBEventWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
        {
            // Every USB event is ignored while bSuspend is set.
            if (!this.bSuspend)
            {
                // The WMI event class selects the branch: creation events handle insertion and
                // deletion events handle removal. Any other class does nothing.
                switch (e.NewEvent.ClassPath.ClassName)
                {
                    case "__InstanceCreationEvent":
                        // 若為MSI_MLC設備，則確保設備驅動正常初始化
                        switch (MLModule.CWatcher.GetUSBPNPDeviceID(e))
                        {
                            // For this one device ID, the MLC device is initialised again first.
                            // If Init still reports no device, the insertion is dropped and no
                            // button is added.
                            case @"VID_1038&PID_1126":
                                MainData.Device_PELRAVEL_MLC.Init();
                                if (MainData.Device_PELRAVEL_MLC.DeviceCount < 1)
                                    return;
                                break;
                        }
                        // The part is added only if VerifySupportDevice with Insert returns an
                        // index above -1. The UI work is queued with BeginInvoke, so it runs later
                        // on the dispatcher, after this handler has returned.
                        if (MLModule.CLEDParser.VerifySupportDevice(EnumDeviceAction.Insert, MLModule.CWatcher.GetUSBPNPDeviceID(e)) > -1)
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // Uctag chooses the button style from the device ID. An ID not
                                // listed leaves Uctag empty, so no button is added even though
                                // VerifySupportDevice accepted the device.
                                string Uctag = "";
                                switch (MLModule.CWatcher.GetUSBPNPDeviceID(e))
                                {
                                    // 鍵盤
                                    case @"VID_2516&PID_003B":
                                    case @"VID_28DA&PID_1101":
                                    case @"VID_1B1C&PID_1B20":
                                    case @"VID_1532&PID_0221":
                                    case @"VID_0D22&PID_0B70":
                                    case @"VID_0D22&PID_0B80":
                                    case @"VID_0DB0&PID_0B40":
                                    case @"VID_0DB0&PID_0B50":
                                    case @"VID_0DB0&PID_0B60":
                                    case @"VID_1B1C&PID_1B2D":
                                        Uctag = "Style_Button_KeyBoard";
                                        break;
                                    // 滑鼠
                                    case @"VID_28DA&PID_3101":
                                    case @"VID_1B1C&PID_1B1E":
                                    case @"VID_0D22&PID_0D60":
                                    case @"VID_0D22&PID_0D7A":
                                    case @"VID_0D22&PID_0D70":
                                    case @"VID_0D22&PID_0D7B":
                                    case @"VID_0D22&PID_0D7C":
                                    case @"VID_0DB0&PID_0D50":
                                    case @"VID_1532&PID_0060":
                                    case @"VID_0DB0&PID_0D20":
                                    case @"VID_1B1C&PID_1B34":
                                        Uctag = "Style_Button_Mouse";
                                        break;
                                    // 耳機
                                    case @"VID_0D22&PID_2871":
                                    case @"VID_1532&PID_0510":
                                    case @"VID_1B1C&PID_0A17":
                                        Uctag = "Style_Button_Earphone";
                                        break;
                                    // 耳機架
                                    case @"VID_1B1C&PID_0A34":
                                        Uctag = "Style_Button_EarphoneStand";
                                        break;
                                    // 機殼風扇
                                    case @"VID_2516&PID_0053":
                                    case @"VID_2516&PID_0051":
                                    case @"VID_1FC9&PID_000B":
                                    case @"VID_0DB0&PID_48D1":
                                    case @"VID_0DB0&PID_0537":
                                        Uctag = "Style_Button_Fan";
                                        break;
                                    // 滑鼠墊
                                    case @"VID_1B1C&PID_1B3B":
                                    case @"VID_1038&PID_1507":
                                    case @"VID_1532&PID_0C00":
                                        Uctag = "Style_Button_Mousemat";
                                        break;
                                    // 螢幕掛燈
                                    case @"VID_1038&PID_1126":
                                    case @"VID_1462&PID_3FA4":
                                        Uctag = "Style_Button_Monitor";
                                        break;
                                }
                                if (Uctag != "")
                                {
                                    // The button key is "deviceID|index|1", where index is Count -
                                    // 1 of List_PartItem when the dispatcher runs. With five
                                    // parts, for example, the middle field is 4. IconCount is
                                    // raised before ChangeZone so that the layout uses the new
                                    // count.
                                    ModifyButtonArray((int)ResetBtArray.Insert, MLModule.CWatcher.GetUSBPNPDeviceID(e) + "|" + (MLModule.CLEDParser.List_PartItem.Count - 1).ToString() + "|" + "1", Uctag);
                                    IconCount++;
                                    ChangeZone(IconCount, StackButtonArray);
                                }
                            }));
                        break;
                    case "__InstanceDeletionEvent":
                        // 若為MSI_MLC設備，則確保移除最後一支設備
                        switch (MLModule.CWatcher.GetUSBPNPDeviceID(e))
                        {
                            // On removal of this ID, the MLC device is initialised again. If any
                            // device remains, the handler returns, so the button is removed only
                            // when the last such device goes.
                            case @"VID_1038&PID_1126":
                                MainData.Device_PELRAVEL_MLC.Init();
                                if (MainData.Device_PELRAVEL_MLC.DeviceCount > 0)
                                    return;
                                break;
                            // Removal of this ID returns at once, so its button and part are not
                            // removed by this handler.
                            case @"VID_1462&PID_3FA4":
                                return;
                        }
                        // Uindex is filled by VerifySupportDevice with Remove inside the
                        // condition. The queued lambda captures both Uindex and indexs.
                        int Uindex = -1;
                        List<int> indexs = new List<int>();
                        if ((Uindex = MLModule.CLEDParser.VerifySupportDevice(EnumDeviceAction.Remove, MLModule.CWatcher.GetUSBPNPDeviceID(e))) > -1)
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // Sync threads are stopped before the lists change and are started
                                // again after both ChangeAllLists calls, so those calls run while
                                // the threads are stopped.
                                StopAllSyncThread();
                                indexs.Clear();
                                indexs.Add(Uindex);
                                // The list overload with -1 runs first and the single-index
                                // overload second, both for the removed index.
                                ChangeAllLists(indexs, -1);
                                ChangeAllLists(Uindex);
                                StartAllSyncThread();
                                ModifyButtonArray((int)ResetBtArray.Remove, MLModule.CWatcher.GetUSBPNPDeviceID(e) + "|" + Uindex.ToString() + "|" + "1", "");
                                IconCount--;
                                ChangeZone(IconCount, StackButtonArray);
                                // A current index above the removed one moves down by one. For
                                // example, removing index 2 while 4 is selected leaves 3. A
                                // current index below it is unchanged.
                                if (CurrentPartIndex > Uindex)
                                    CurrentPartIndex--;
                                // If the removed device's ID appears in CurrentPartTag and AllSync
                                // is unchecked, the selection moves to the first button and index
                                // 0. If there is no first button, Button_Close_Click runs instead.
                                // With AllSync checked, the selection is left as it is.
                                if (CurrentPartTag.IndexOf(MLModule.CWatcher.GetUSBPNPDeviceID(e)) > -1)
                                {
                                    if (!AllSync.IsChecked.Value)
                                    {
                                        if (StackButtonArray[0] != null)
                                        {
                                            CurrentPartIndex = 0;
                                            SetSyncState(StackButtonArray[0].stack_button);
                                        }
                                        else
                                            Button_Close_Click();
                                    }
                                }
                            }));
                        break;
                }
            }
        }
    }
}
