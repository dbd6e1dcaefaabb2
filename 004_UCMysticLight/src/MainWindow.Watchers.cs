/*
 * Handles WMI events for the LED control panel: USB device arrival and removal, power suspend and
 * resume, and a registry value change, with UI work queued on the application dispatcher. A
 * supported USB arrival adds a device button, increments IconCount and re-zones the button row.
 * The first button also loads its profile and puts this window on the main page. A removal stops
 * the sync threads, shifts the part lists, removes the button and moves the current selection. The
 * shared bSuspend flag is set on suspend and cleared after resume, and the USB handler ignores
 * events while it is set.
 */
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
		internal void PELRAVEL_USBEventWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{
			// While suspended, device events are dropped, not deferred.
			if (!bSuspend)
			{
				switch (e.NewEvent.ClassPath.ClassName)
				{
					case "__InstanceCreationEvent":
						// This ID re-initializes its controller first; if the controller then
						// reports no devices, the arrival is ignored and no button is added.
						if (CWatcher.GetUSBPNPDeviceID(e) == "VID_1038&PID_1126")
						{
							MainData.Device_PELRAVEL_MLC.Init();
							if (MainData.Device_PELRAVEL_MLC.DeviceCount < 1)
							{
								return;
							}
						}

						// Only IDs the parser accepts for AddDevice reach the UI work; the tag
						// built below takes List_PartItem.Count - 1 as the new device's part
						// index.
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
									// GPU IDs set an icon style but leave has_device false, so no
									// button is added for them.
									case "VID_0DB0&PID_0537"://GPU
									case "VID_0DB0&PID_48D1":
										icon_style = "Style_Button_Fan";
										break;
									default:
										// Any other supported ID only calls the parser with
										// GetDeviceCount, discards the result and adds no button.
										CLEDParser.VerifySupportDevice(EnumDeviceAction.GetDeviceCount, CWatcher.GetUSBPNPDeviceID(e));
										break;
								}

								if (has_device)
								{
									// The tag has the form ID|partIndex|1; with three part items,
									// the new button's tag is ID|2|1.
									ModifyButtonArray((int)ResetBtArray.Insert, CWatcher.GetUSBPNPDeviceID(e) + "|" + (CLEDParser.List_PartItem.Count - 1).ToString() + "|1", icon_style);
									IconCount++;
									ChangeZone(IconCount, StackButtonArray);

									// For the first device only, the main page is replaced by this
									// window and the first button's split tag is loaded as the
									// profile.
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
								// If the controller still reports devices after re-init, the
								// removal is ignored; removal of the VID_1462 monitor is always
								// ignored.
								case "VID_1038&PID_1126":
									MainData.Device_PELRAVEL_MLC.Init();
									if (MainData.Device_PELRAVEL_MLC.DeviceCount > 0)
									{
										return;
									}
									break;
								case "VID_1462&PID_3FA4"://Monitor
									return;
							}

							int Uindex = -1;
							List<int> indexs = new List<int>();
							// Uindex is the parser's index for the removed ID; -1 leaves
							// everything unchanged.
							if ((Uindex = CLEDParser.VerifySupportDevice(EnumDeviceAction.GetDeviceCount, CWatcher.GetUSBPNPDeviceID(e))) > -1)
							{
								Application.Current.Dispatcher.BeginInvoke(new Action(() =>
								{
									if (CLEDParser.List_PartItem.Count > 0)
									{
										// Sync threads stay stopped while the lists change, and
										// they restart before the button is removed.
										StopAllSyncThread();

										indexs.Clear();
										indexs.Add(Uindex);
										ChangeAllLists(indexs, -1);
										ChangeAllLists(Uindex);

										StartAllSyncThread();
										ModifyButtonArray((int)ResetBtArray.Remove, CWatcher.GetUSBPNPDeviceID(e) + "|" + Uindex.ToString() + "|1", "");
										IconCount--;
										ChangeZone(IconCount, StackButtonArray);

										// Later parts shift down one place, so the current index
										// follows them: a current index of 3 with Uindex 1 becomes
										// 2.
										if (CurrentPartIndex > Uindex)
											CurrentPartIndex--;

										// If the removed device was the one shown and All Sync is
										// off, the first button is selected, or the panel closes
										// when no button is left.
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
										// With no part items left, only the button is removed and
										// the panel is closed.
										ModifyButtonArray((int)ResetBtArray.Remove, CWatcher.GetUSBPNPDeviceID(e) + "|" + Uindex.ToString() + "|1", "");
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
				// Every case is empty, so the queued action does nothing.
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
		internal void PowerEventWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{

			// Only suspend and resume are acted on; other power events return at once.
			switch (CWatcher.GetPowerEventType(e))
			{
				case PowerEvent.SUSPEND:
					{
						// Clearing ResumeFromSuspend here means the resume path below waits until
						// the value reads FINISH.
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

			// The event thread blocks here, polling every 30 ms, until the value reads FINISH.
			while (MainData.GetRegKey("LED", "ResumeFromSuspend") != "FINISH")
			{
				Thread.CurrentThread.Join(30);
			}

			MainData.SetRegKey("LED", "ResumeFromSuspend", "", Microsoft.Win32.RegistryValueKind.String);

			// After clearing the value again, the handler waits two seconds before it restarts the
			// sync threads and accepts USB events again.
			Thread.CurrentThread.Join(2 * 1000);

			StartAllSyncThread();

			bSuspend = false;

		}

		/// <summary>
		/// Holds the one watcher for the LED_Ambi_state registry value, or null while no watcher is
		/// running.
		/// </summary>
		private ManagementEventWatcher RegEvent_LEDControlState_Watcher = null;

		public void RegEvent_LEDControlStateWatcher_EventArrived(object sender, System.Management.EventArrivedEventArgs e)
		{
			// Any non-empty state other than AmbientLink unchecks the first button's sync box and
			// resets the ambient panel on the UI thread.
			var ledAmbiState = MainData.GetExternalKeyValue(MultiDeviceKey, "LED_Ambi_state");

			if (!string.IsNullOrEmpty(ledAmbiState) && ledAmbiState != "AmbientLink")
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (StackButtonArray[0] != null)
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
			// The callback method's text form is the key, and any existing watcher is stopped
			// first so only one watcher exists.
			string watcherMethodName = Convert.ToString(In_CallbackFun.Method);
			StopWatcher(watcherMethodName);

			if (watcherMethodName.IndexOf("RegEvent_LEDControlStateWatcher") > -1)
			{
				// Backslashes in the key path are doubled for the WQL string literal.
				RegEvent_LEDControlState_Watcher = new System.Management.ManagementEventWatcher(new System.Management.WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_LOCAL_MACHINE' AND KeyPath = '" + MultiDeviceKey.Replace("\\", "\\\\") + "' AND ValueName = 'LED_Ambi_state'"));
				RegEvent_LEDControlState_Watcher.EventArrived += In_CallbackFun.Invoke;
				RegEvent_LEDControlState_Watcher.Start();
			}
		}

		public void StopWatcher(string MethodName)
		{
			// A substring match is used, so any name that contains the handler's name stops and
			// disposes the watcher.
			if (MethodName.IndexOf("RegEvent_LEDControlStateWatcher") > -1 && RegEvent_LEDControlState_Watcher != null)
			{
				RegEvent_LEDControlState_Watcher.Stop();
				RegEvent_LEDControlState_Watcher.Dispose();
				RegEvent_LEDControlState_Watcher = null;
			}
		}
	}
}
