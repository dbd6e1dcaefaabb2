using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using MLModule;

namespace UC_Mystic_Light
{
	/// <summary>
	/// MainWindow.xaml 的互動邏輯
	/// </summary>
	public partial class MainWindow : UserControl
	{
		internal Canvas CanvasMain = new Canvas();
		internal Image ImgIcon = new Image();
		internal UC_ColorPalette3 ColorPalette = new UC_ColorPalette3();
		internal UC_7ColorPalette ColorPalette2 = new UC_7ColorPalette();
		internal Label lblSpeed = new Label();
		internal CheckBox SpeedLevel0 = new CheckBox();
		internal CheckBox SpeedLevel1 = new CheckBox();
		internal CheckBox SpeedLevel2 = new CheckBox();
		internal CheckBox SpeedLevel3 = new CheckBox();
		internal CheckBox SpeedLevel4 = new CheckBox();
		internal Label lblBright = new Label();
		internal CheckBox BrightLevel0 = new CheckBox();
		internal CheckBox BrightLevel1 = new CheckBox();
		internal CheckBox BrightLevel2 = new CheckBox();
		internal CheckBox BrightLevel3 = new CheckBox();
		internal CheckBox BrightLevel4 = new CheckBox();
		internal Canvas canCycleNumber = new Canvas();
		internal Label lblCycle = new Label();
		internal TextBox tbxCycleNumber = new TextBox();
		internal Canvas canDire = new Canvas();
		internal Label lblDirection = new Label();
		internal RadioButton rdbLeft = new RadioButton();
		internal RadioButton rdbRight = new RadioButton();
		internal Canvas canProfileZone = new Canvas();
		internal Button Button_ProfileInfo = new Button();
		internal StackPanel ProfileColorZone = new StackPanel();
		internal Canvas canAmbiModeSwitchZone = new Canvas();
		internal CheckBox CheckBox_AmbiModeSwitch = new CheckBox();
		internal CheckBox CheckBox_SoundModeSwitch = new CheckBox();
		internal Canvas canBrightness = new Canvas();
		internal Button Button_BrightnessInfo = new Button();
		internal Image ImgBrightLow = new Image();
		internal Slider Slider_Brightness = new Slider();
		internal Image ImgBrightHigh = new Image();
		internal Label ShowDeviceName = new Label();
		internal Canvas Canvas_TabPanel = new Canvas();
		internal Canvas canGameEvents = new Canvas();
		internal StackPanel StyleZone = new StackPanel();
		internal Button Button_StyleBack = new Button();
		internal Button Button_StyleNext = new Button();
		internal ComboBox ComboBox_StylePages = new ComboBox();
		internal Image ImgLine = new Image();
		internal CheckBox AllSync = new CheckBox();
		internal StackPanel SYNCZone = new StackPanel();
		internal Button Button_SyncLeft = new Button();
		internal Button Button_SyncRight = new Button();
		internal Canvas Canvas_DevicePanel = new Canvas();
		internal Canvas Canvas_SyncPanel = new Canvas();
		internal Canvas Canvas_ProfilePanel = new Canvas();
		internal Button Button_New = new Button();
		internal ScrollViewer ScrollViewer_Profile_Parent = new ScrollViewer();
		internal StackPanel StackPanel_Profile_Child = new StackPanel();
		internal CheckBox CheckBox_Flip = new CheckBox();
		internal CheckBox Party = new CheckBox();
		internal Button Button_OLED = new Button();
		internal Button Button_VGA_OLED = new Button();
		internal Button Button_VGA_Persistence = new Button();
		internal StackPanel DeviceZone = new StackPanel();
		internal StackPanel DeviceZone1 = new StackPanel();
		internal StackPanel DeviceZone2 = new StackPanel();
		internal Button Button_DeviceBack = new Button();
		internal Button Button_DeviceNext = new Button();
		internal ComboBox ComboBox_DevicePages = new ComboBox();
		internal Canvas canMultiColors = new Canvas();
		internal Path MultiColor0 = new Path();
		internal Path MultiColor1 = new Path();
		internal Path MultiColor2 = new Path();
		internal Path MultiColor3 = new Path();
		internal Path MultiColor4 = new Path();
		internal Path MultiColor5 = new Path();
		internal Path MultiColor6 = new Path();
		internal Path MultiColor7 = new Path();
		internal Path MultiColor8 = new Path();
		internal Path MultiColor9 = new Path();
		internal Path MultiColor10 = new Path();
		internal Path MultiColor11 = new Path();
		internal Label lblC0 = new Label();
		internal Label lblC1 = new Label();
		internal Label lblC2 = new Label();
		internal Label lblC3 = new Label();
		internal Label lblC4 = new Label();
		internal Label lblC5 = new Label();
		internal Label lblC6 = new Label();
		internal Label lblC7 = new Label();
		internal Label lblC8 = new Label();
		internal Label lblC9 = new Label();
		internal Label lblC10 = new Label();
		internal Label lblC11 = new Label();
		internal Canvas canB926MultiColors = new Canvas();
		internal Button Button_Apply = new Button();
		internal Rectangle Rect_OLED = new Rectangle();
		internal Rectangle SwitchMask1 = new Rectangle();
		internal Rectangle SwitchMask2 = new Rectangle();
		internal Canvas RazerSwitch = new Canvas();
		internal CheckBox CheckBox_EnableSwitch = new CheckBox();

		/// <summary>
		/// Builds the UI in code. Canvas children render in insertion order, so later elements draw
		/// above earlier ones.
		/// </summary>
		public void InitializeComponent()
		{
			Loaded += UserControl_Loaded_1;
			Unloaded += UserControl_Unloaded_1;

			foreach (CheckBox speedLevel in new[] { SpeedLevel0, SpeedLevel1, SpeedLevel2, SpeedLevel3, SpeedLevel4 })
			{
				speedLevel.Checked += SpeedLevel_Checked;
				speedLevel.Unchecked += SpeedLevel_Unchecked;
			}

			foreach (CheckBox brightLevel in new[] { BrightLevel0, BrightLevel1, BrightLevel2, BrightLevel3, BrightLevel4 })
			{
				brightLevel.Checked += BrightLevel_Checked;
				brightLevel.Unchecked += BrightLevel_Unchecked;
			}

			tbxCycleNumber.PreviewKeyDown += tbxCycleNumber_PreviewKeyDown;
			tbxCycleNumber.TextChanged += tbxCycleNumber_TextChanged;
			tbxCycleNumber.PreviewLostKeyboardFocus += tbxCycleNumber_PreviewLostKeyboardFocus;

			CheckBox_AmbiModeSwitch.Checked += CheckBox_AmbiModeSwitch_Checked;
			CheckBox_AmbiModeSwitch.Unchecked += CheckBox_AmbiModeSwitch_Unchecked;
			CheckBox_SoundModeSwitch.Checked += CheckBox_SoundModeSwitch_Checked;
			CheckBox_SoundModeSwitch.Unchecked += CheckBox_SoundModeSwitch_Unchecked;

			Slider_Brightness.PreviewMouseUp += Slider_Brightness_PreviewMouseUp;

			Button_StyleBack.Click += Button_StyleBack_Click;
			Button_StyleNext.Click += Button_StyleNext_Click;
			ComboBox_StylePages.SelectionChanged += ComboBox_SelectionChanged;

			AllSync.Checked += AllSync_Checked;
			AllSync.Unchecked += AllSync_Unchecked;
			Button_SyncLeft.Click += Button_SyncLeft_Click;
			Button_SyncRight.Click += Button_SyncRight_Click;

			Button_New.Click += Button_New_Click;

			CheckBox_Flip.Checked += CheckBox_Flip_Checked;
			CheckBox_Flip.Unchecked += CheckBox_Flip_Unchecked;
			Party.Checked += Party_Checked;
			Party.Unchecked += Party_Unchecked;

			Button_OLED.Click += Button_OLED_Click;
			Button_VGA_OLED.Click += Button_VGA_OLED_Click;
			Button_VGA_Persistence.Click += Button_VGA_Persistence_Click;

			Button_DeviceBack.Click += Button_DeviceBack_Click;
			Button_DeviceNext.Click += Button_DeviceNext_Click;
			ComboBox_DevicePages.SelectionChanged += ComboBox_SelectionChanged;

			foreach (Path multiColor in new[] { MultiColor0, MultiColor1, MultiColor2, MultiColor3, MultiColor4, MultiColor5, MultiColor6, MultiColor7, MultiColor8, MultiColor9, MultiColor10, MultiColor11 })
			{
				multiColor.MouseLeftButtonUp += MultiColors_MouseLeftButtonUp;
			}

			Button_Apply.Click += Button_Apply_Click;

			ScrollViewer_Profile_Parent.Content = StackPanel_Profile_Child;

			foreach (UIElement element in new UIElement[]
			{
				ImgIcon, ColorPalette, ColorPalette2,
				lblSpeed, SpeedLevel0, SpeedLevel1, SpeedLevel2, SpeedLevel3, SpeedLevel4,
				lblBright, BrightLevel0, BrightLevel1, BrightLevel2, BrightLevel3, BrightLevel4,
				canCycleNumber, lblCycle, tbxCycleNumber,
				canDire, lblDirection, rdbLeft, rdbRight,
				canProfileZone, Button_ProfileInfo, ProfileColorZone,
				canAmbiModeSwitchZone, CheckBox_AmbiModeSwitch, CheckBox_SoundModeSwitch,
				canBrightness, Button_BrightnessInfo, ImgBrightLow, Slider_Brightness, ImgBrightHigh,
				ShowDeviceName, Canvas_TabPanel, canGameEvents,
				StyleZone, Button_StyleBack, Button_StyleNext, ComboBox_StylePages,
				ImgLine, AllSync, SYNCZone, Button_SyncLeft, Button_SyncRight,
				Canvas_DevicePanel, Canvas_SyncPanel, Canvas_ProfilePanel,
				Button_New, ScrollViewer_Profile_Parent,
				CheckBox_Flip, Party, Button_OLED, Button_VGA_OLED, Button_VGA_Persistence,
				DeviceZone, DeviceZone1, DeviceZone2, Button_DeviceBack, Button_DeviceNext, ComboBox_DevicePages,
				canMultiColors,
				MultiColor0, MultiColor1, MultiColor2, MultiColor3, MultiColor4, MultiColor5,
				MultiColor6, MultiColor7, MultiColor8, MultiColor9, MultiColor10, MultiColor11,
				lblC0, lblC1, lblC2, lblC3, lblC4, lblC5, lblC6, lblC7, lblC8, lblC9, lblC10, lblC11,
				canB926MultiColors, Button_Apply, Rect_OLED, SwitchMask1, SwitchMask2,
				RazerSwitch, CheckBox_EnableSwitch
			})
			{
				CanvasMain.Children.Add(element);
			}

			Content = CanvasMain;
		}

		/// <summary>
		/// Handles USB arrival and removal from the WMI watcher. The WMI thread only filters and
		/// looks up IDs; all UI and list changes are posted to the dispatcher. Nothing is handled
		/// while bSuspend is set.
		/// </summary>
		internal void PELRAVEL_USBEventWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{
			if (!bSuspend)
			{
				switch (e.NewEvent.ClassPath.ClassName)
				{
					case "__InstanceCreationEvent":
						// Arrival of this ID first re-enumerates the controller; if it finds no
						// device, the event is dropped and no icon is added.
						if (CWatcher.GetUSBPNPDeviceID(e) == "VID_1038&PID_1126")
						{
							MainData.Device_PELRAVEL_MLC.Init();
							if (MainData.Device_PELRAVEL_MLC.DeviceCount < 1)
							{
								return;
							}
						}

						if (CLEDParser.VerifySupportDevice(EnumDeviceAction.AddDevice, CWatcher.GetUSBPNPDeviceID(e)) > -1)
						{
							Application.Current.Dispatcher.BeginInvoke(new Action(() =>
							{
								string icon_style = String.Empty;
								bool has_device = false;

								switch (CWatcher.GetUSBPNPDeviceID(e))
								{
									case "VID_0D22&PID_0D60"://Mouse
									case "VID_0D22&PID_0D7A":
									case "VID_0D22&PID_0D70":
									case "VID_0D22&PID_0D7B":
									case "VID_0D22&PID_0D7C":
									case "VID_0DB0&PID_0D50":
									case "VID_0DB0&PID_0D20":
										icon_style = "Style_Button_Mouse";
										has_device = true;
										break;
									case "VID_0D22&PID_2871"://Headphone
										icon_style = "Style_Button_Earphone";
										has_device = true;
										break;
									case "VID_0D22&PID_0B70"://KeyBoard
									case "VID_0D22&PID_0B80":
									case "VID_0DB0&PID_0B40":
									case "VID_0DB0&PID_0B50":
									case "VID_0DB0&PID_0B60":
										icon_style = "Style_Button_KeyBoard";
										has_device = true;
										break;
									case "VID_1038&PID_1126"://Monitor
									case "VID_1462&PID_3FA4":
										icon_style = "Style_Button_Monitor";
										has_device = true;
										break;
									case "VID_0DB0&PID_0537"://GPU
									case "VID_0DB0&PID_48D1":
										icon_style = "Style_Button_Fan";
										break;
									default:
										CLEDParser.VerifySupportDevice(EnumDeviceAction.GetDeviceCount, CWatcher.GetUSBPNPDeviceID(e));
										break;
								}

								if (has_device)
								{
									// The tag is "<PNP ID>|<part index>|1". The new device is
									// taken to be the last part item, e.g. "VID_0D22&PID_0D60|3|1"
									// when List_PartItem holds 4 entries.
									ModifyButtonArray(0, CWatcher.GetUSBPNPDeviceID(e) + "|" + (CLEDParser.List_PartItem.Count - 1).ToString() + "|1", icon_style);
									IconCount++;
									ChangeZone(IconCount, StackButtonArray);

									// When the first icon appears, the main page switches to this
									// window and the profile for that button is loaded.
									if (IconCount == 1)
									{
										MainData.main_entry.DC_ExecuteCommand("Mystic_Light_HasDevice");
										MainData.main_entry.Cv_MainPage.Children.Clear();
										MainData.main_entry.Cv_MainPage.Children.Add(MainData.main_window);
										Multimedia.LoadProfile(StackButtonArray[0].stack_button.Tag.ToString().Split('|'));
										SetSyncState(StackButtonArray[0].stack_button);
									}
								}
							}));
						}
						break;

					case "__InstanceDeletionEvent":
						{
							switch (CWatcher.GetUSBPNPDeviceID(e))
							{
								// A removal of this ID is ignored if re-enumeration still finds a
								// device.
								case "VID_1038&PID_1126":
									MainData.Device_PELRAVEL_MLC.Init();
									if (MainData.Device_PELRAVEL_MLC.DeviceCount > 0)
									{
										return;
									}
									break;
								// Removal of this monitor ID is never processed here, so its icon
								// stays.
								case "VID_1462&PID_3FA4"://Monitor
									return;
							}

							int Uindex = -1;
							List<int> indexs = new List<int>();
							// Uindex is the removed device's part index; -1 means unsupported and
							// nothing happens.
							if ((Uindex = CLEDParser.VerifySupportDevice(EnumDeviceAction.GetDeviceCount, CWatcher.GetUSBPNPDeviceID(e))) > -1)
							{
								Application.Current.Dispatcher.BeginInvoke(new Action(() =>
								{
									if (CLEDParser.List_PartItem.Count > 0)
									{
										// Sync threads are stopped before the lists are reindexed
										// and restarted after, so none runs while the indexes
										// shift.
										StopAllSyncThread();

										indexs.Clear();
										indexs.Add(Uindex);
										ChangeAllLists(indexs, -1);
										ChangeAllLists(Uindex);

										StartAllSyncThread();
										ModifyButtonArray(1, CWatcher.GetUSBPNPDeviceID(e) + "|" + Uindex.ToString() + "|1", "");
										IconCount--;
										ChangeZone(IconCount, StackButtonArray);

										// Later parts move down one slot: with current 3 and
										// removed 1, current becomes 2.
										if (CurrentPartIndex > Uindex)
											CurrentPartIndex--;

										// If the removed device was the one shown and AllSync is
										// off, the view falls back to the first button, or closes
										// when none is left.
										if (CurrentPartTag.IndexOf(CWatcher.GetUSBPNPDeviceID(e)) > -1)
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
									}
									else
									{
										ModifyButtonArray(1, CWatcher.GetUSBPNPDeviceID(e) + "|" + Uindex.ToString() + "|1", "");
										IconCount--;
										ChangeZone(IconCount, StackButtonArray);
										Button_Close_Click();
									}
								}));
							}
						}
						break;
				}
			}
		}

		internal void RegEvent_MobileWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				switch (CCLED.RegEMControl)
				{
					case 0:
						break;
					case 1:
						break;
					case 2:
						break;
				}
			}));
		}
		/// <summary>
		/// Runs on the WMI thread and blocks it during resume.
		/// </summary>
		internal void PowerEventWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{

			switch (CWatcher.GetPowerEventType(e))
			{
				case PowerEvent.SUSPEND:
					{
						// Clears ResumeFromSuspend so the resume wait below only ends on a fresh
						// "FINISH". bSuspend makes USB events be ignored while asleep.
						MainData.SetRegKey("LED", "ResumeFromSuspend", "", Microsoft.Win32.RegistryValueKind.String);
						bSuspend = true;
						StopAllSyncThread();
						return;
					}
				case PowerEvent.RESUMESUSPEND:
					{
						break;
					}
				default:
					return;
			}

			// Polls every 30 ms with no timeout until something else writes "FINISH" to this
			// value.
			while (MainData.GetRegKey("LED", "ResumeFromSuspend") != "FINISH")
			{
				Thread.CurrentThread.Join(30);
			}

			// Reset so a stale "FINISH" cannot end the wait after the next suspend.
			MainData.SetRegKey("LED", "ResumeFromSuspend", "", Microsoft.Win32.RegistryValueKind.String);

			// Sync restarts only after a further 2 s. bSuspend is cleared after that, so USB
			// events in this window are still dropped.
			Thread.CurrentThread.Join(2 * 1000);

			StartAllSyncThread();

			bSuspend = false;

		}

		private ManagementEventWatcher RegEvent_LEDControlState_Watcher = null;

		public void RegEvent_LEDControlStateWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{
			var ledAmbiState = MainData.GetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state");

			// Null or empty values are ignored. Any other value than "AmbientLink" unchecks sync
			// on the first button and resets the ambient panel.
			if (!string.IsNullOrEmpty(ledAmbiState) && ledAmbiState != "AmbientLink")
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					StackButtonArray[0].SyncCheck.IsChecked = false;

					if (Panel_AmbiMode != null)
					{
						Panel_AmbiMode.ResetState();
					}
				}));
			}
		}

		public void StartWatcher(Delegate_EventWatcher In_CallbackFun)
		{
			// The key is the callback's method signature text, matched by substring. Stopping
			// first keeps repeated starts from leaving two watchers running.
			string watercherMethodName = Convert.ToString(In_CallbackFun.Method);
			StopWatcher(watercherMethodName);

			if (watercherMethodName.IndexOf("RegEvent_LEDControlStateWatcher") > -1)
			{
				// WQL string literals need each backslash doubled, so a key path "A\B" is sent as
				// "A\\B".
				RegEvent_LEDControlState_Watcher = new System.Management.ManagementEventWatcher(new System.Management.WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE' AND KeyPath = '" + MultiDeviceKey.Replace("\\", "\\\\") + "' AND ValueName = 'LED_Ambi_state'"));
				RegEvent_LEDControlState_Watcher.EventArrived += In_CallbackFun.Invoke;
				RegEvent_LEDControlState_Watcher.Start();
			}
		}

		public void StopWatcher(string MethodName)
		{
			// Only the ambient-state watcher is known here; any other name does nothing. The field
			// is nulled so a second stop is a no-op.
			if (MethodName.IndexOf("RegEvent_LEDControlStateWatcher") > -1 && RegEvent_LEDControlState_Watcher != null)
			{
				RegEvent_LEDControlState_Watcher.Stop();
				RegEvent_LEDControlState_Watcher.Dispose();
				RegEvent_LEDControlState_Watcher = null;
			}
		}
	}
}
