/*
 * Shows or hides the speed and brightness level controls and their two labels for the selected
 * lighting effect. The choice depends on two things: the device string of the first entry in
 * tempList, and the style at CurrentStyleIndex of the part at CurrentPartIndex. Each device group
 * has its own switch over EnumStyle. Each branch sets all five entries of listSpeedLevel and
 * listBrightLevel, then lblSpeed and lblBright. CurrentPartIndex, CurrentStyleIndex and the parsed
 * part lists must be current before the call, or the panel shows options for a different effect.
 */
using MLModule;
using System.Management;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace UC_Mystic_Light
{
	public partial class MainWindow : UserControl
	{
		/// <summary>
		/// Called after the part or style selection changes. It reads only shared fields and
		/// returns nothing; its whole effect is on control visibility. Every loop writes indices 0
		/// to 4, so both level lists need at least five entries. CurrentPartIndex and
		/// CurrentStyleIndex must be valid indices into the collections they are used on.
		/// </summary>
		public void CheckSupportSpeedBright()
		{
			// The device is always taken from tempList[0], whatever part is selected. The styles,
			// by contrast, come from CurrentPartIndex. So one device string decides the rules for
			// every part listed under it.
			switch (tempList[0].MainDevice)
			{
			// An unlisted device string returns at once. Nothing is changed, so the controls keep
			// whatever visibility an earlier call or the markup gave them.
			default:
				return;
			// For this group of device strings, the chipset of the selected part is checked before
			// the style is.
			case "MS-7C06_1":
			case "MS-7C05_1":
			case "MS-7B16_1":
			case "MS-7B10_1":
			case "MS-7B12_1":
			case "MS-7B17_1":
			case "MS-7B17_2":
			case "MS-7B18_1":
			case "MS-7B21_1":
			case "MS-7B50_1":
			case "MS-7B85_1":
			case "MS-7B92_1":
				// Only element 0 of the part's Chipest collection is compared. When it equals
				// AMD_X600, both sliders are removed whatever the style is, and the style switch
				// below is skipped.
				if (CLEDParser.List_PartItem[CurrentPartIndex].Chipest[0] == EnumChipest.AMD_X600)
				{
					// The level controls are Collapsed, which removes them from layout. The labels
					// below are only Hidden, which keeps their space reserved. This pairing is
					// repeated in nearly every branch of the method.
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
				}
				else
				{
					// This group reads the style from tempList at CurrentPartIndex. The groups
					// after it read the style from CLEDParser.List_PartItem, so the two
					// collections must stay aligned by index for these devices.
					switch (tempList[CurrentPartIndex].Style[CurrentStyleIndex])
					{
					// ColorCycle is grouped with Off and Fixed here, so it gets neither speed nor
					// brightness levels for this device group.
					case EnumStyle.Off:
					case EnumStyle.Fixed:
					case EnumStyle.ColorCycle:
						for (int i = 0; i < 5; i++)
						{
							listSpeedLevel[i].Visibility = Visibility.Collapsed;
							listBrightLevel[i].Visibility = Visibility.Collapsed;
						}
						lblSpeed.Visibility = Visibility.Hidden;
						lblBright.Visibility = Visibility.Hidden;
						break;
					// These six styles offer only brightness. All five brightness levels are
					// shown, and speed is removed.
					case EnumStyle.BreathingEx:
					case EnumStyle.Off_BreathingEx:
					case EnumStyle.Fast_PulseEx:
					case EnumStyle.Music_ColorExchange:
					case EnumStyle.Off_Wave:
					case EnumStyle.static_switch_led:
						for (int i = 0; i < 5; i++)
						{
							listSpeedLevel[i].Visibility = Visibility.Collapsed;
							listBrightLevel[i].Visibility = Visibility.Visible;
						}
						lblSpeed.Visibility = Visibility.Hidden;
						lblBright.Visibility = Visibility.Visible;
						break;
					// Any style not listed above takes this branch. Three speed levels and five
					// brightness levels are shown. For example, i = 2 gives Visible and i = 3
					// gives Collapsed, so only speed entries 0 to 2 appear.
					default:
						for (int i = 0; i < 5; i++)
						{
							listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
							listBrightLevel[i].Visibility = Visibility.Visible;
						}
						lblSpeed.Visibility = Visibility.Visible;
						lblBright.Visibility = Visibility.Visible;
						break;
					}
				}
				break;
			// For this long list of device strings, the result depends only on the style, and
			// there is no chipset check.
			case "10DE1B0636601462":
			case "10DE1B0636611462":
			case "10DE1B0636621462":
			case "10DE1B0636641462":
			case "10DE1B06360B1462":
			case "10DE1B06360C1462":
			case "10DE1B06360D1462":
			case "10DE1E0737151462":
			case "10DE1E0737161462":
			case "10DE1E8737261462":
			case "10DE1E8737271462":
			case "10DE1E0737101462":
			case "10DE1E8737211462":
			case "10DE1F0737301462":
			case "10DE1F0737321462":
			case "10DE1F0737331462":
			case "10DE1F0237331462":
			case "10DE1F0837381462":
			case "10DE1F0837391462":
			case "10DE1F0737341462":
			case "10DE1F0237341462":
			case "10DE1E0737701462":
			case "10DE1E0737711462":
			case "10DE1E0737721462":
			case "10DE1F0837521462":
			case "10DE1F0837531462":
			case "10DE1F0837541462":
			case "10DE2182375A1462":
			case "10DE2182375B1462":
			case "10DE2182375C1462":
			case "10DE218437901462":
			case "10DE218437911462":
				// Adding a new style to EnumStyle makes it land in the default branch. That branch
				// shows speed levels 0 to 2 and all five brightness levels, unless the style is
				// also added to one of the case lists.
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// Besides BreathingEx, only ColorCycleEx is brightness-only for these devices.
				case EnumStyle.BreathingEx:
				case EnumStyle.ColorCycleEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// The (i < 3) test gives the same three-speed, five-brightness layout used in the
				// other default branches.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// This case uses a braced block so that its local style variable does not clash with
			// declarations in other cases of the same switch.
			case "ZADAK511 SHIELD RGB DDR4":
			{
				// The style is read once and then tested with an if/else, because only two
				// outcomes exist for this device.
				EnumStyle style = CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex];
				// Fixed and static_led_no_bright remove both sliders. Every other style, Off
				// included, falls to the else branch.
				if (style == EnumStyle.Fixed || style == EnumStyle.static_led_no_bright)
				{
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
				}
				else
				{
					// All five speed levels are shown, and brightness is removed completely. No
					// style for this device ever shows brightness levels.
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Visible;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Hidden;
				}
				break;
			}
			// These two device strings share one rule set. It is the same shape used by several
			// later devices: Fixed and Off remove both sliders, BreathingEx keeps only brightness,
			// and anything else shows three speed and five brightness levels.
			case "CORSAIR VENGEANCE RGB PRO":
			case "CORSAIR DOMINATOR PLATIUM RGB":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// These two device strings differ from the common pattern only in the default branch.
			case "VID_0D22&PID_0B70":
			case "VID_0D22&PID_0B80":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// For any style not named above, this branch shows three speed levels and no
				// brightness levels.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Collapsed;
					break;
				}
				break;
			// For this device, brightness is capped at three levels wherever it appears.
			case "VID_0DB0&PID_0B40":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// BreathingEx shows brightness entries 0 to 2 and removes entries 3 and 4, rather
				// than showing all five.
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// These three effects are speed-only here, with all five speed levels shown.
				case EnumStyle.Wave:
				case EnumStyle.WaveEx:
				case EnumStyle.Rainbow_fadeex:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Visible;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// The default is the reverse of most other devices: five speed levels and three
				// brightness levels.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Visible;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// This device uses at most three levels on either slider.
			case "VID_0DB0&PID_0B50":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// These five effects show speed levels 0 to 2 and no brightness levels.
				case EnumStyle.Wave:
				case EnumStyle.Wave_LoopEx:
				case EnumStyle.Rainbow_fadeex:
				case EnumStyle.Color_TransitionEx:
				case EnumStyle.Radiant:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// Both lists use (i < 3), so each slider offers exactly three entries. For
				// example, at i = 4 both controls are Collapsed.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// Apart from Fast_Pulseex joining BreathingEx as a brightness-only style, the layout
			// matches the common three-speed, five-brightness pattern.
			case "VID_0DB0&PID_0B60":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// Both styles listed here keep all five brightness levels and remove speed.
				case EnumStyle.BreathingEx:
				case EnumStyle.Fast_Pulseex:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// Brightness is limited to three levels here, while speed may use all five.
			case "VID_0DB0&PID_0D20":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// Wave_NoLoop is grouped with the breathing and pulse styles, so it has no speed
				// levels for this device.
				case EnumStyle.BreathingEx:
				case EnumStyle.Wave_NoLoop:
				case EnumStyle.Fast_Pulseex:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// The default branch shows all five speed levels with three brightness levels, the
				// same split used for the device at the end of the method.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Visible;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// These five device strings share the common pattern, with BreathingEx as the only
			// brightness-only style.
			case "VID_0D22&PID_0D60":
			case "VID_0D22&PID_0D7A":
			case "VID_0D22&PID_0D7B":
			case "VID_0D22&PID_0D7C":
			case "VID_0D22&PID_0D70":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// Three levels per slider, as for the device earlier with the same three-level layout,
			// but with Fast_Pulseex added to the brightness-only group.
			case "VID_0DB0&PID_0D50":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
				case EnumStyle.Fast_Pulseex:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// For any other style, both lists use (i < 3), so each slider shows entries 0 to
				// 2.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// For this device, Music_ColorExchange removes both sliders, together with Fixed and
			// Off.
			case "VID_0D22&PID_2871":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				// These three styles leave no adjustable level at all. Both labels are Hidden, so
				// the layout around them does not shift.
				case EnumStyle.Fixed:
				case EnumStyle.Off:
				case EnumStyle.Music_ColorExchange:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// Music_ColorExchange also removes both sliders for this device, and the level counts
			// are capped at three.
			case "VID_1FC9&PID_000B":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
				case EnumStyle.Music_ColorExchange:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// Pulse is treated like BreathingEx: brightness entries 0 to 2 are shown, and
				// speed is removed.
				case EnumStyle.BreathingEx:
				case EnumStyle.Pulse:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// The default shows three entries on each slider.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// This device uses the common rule set with no extra styles.
			case "VID_0DB0&PID_48D1":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// This device never shows brightness levels. Each branch here either removes both
			// sliders or shows speed only.
			case "VID_1038&PID_1126":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
				// BreathingEx is grouped with Fixed and Off here, so it removes both sliders
				// instead of keeping brightness.
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// Other styles show speed levels 0 to 2. lblBright stays Hidden, so its space is
				// still reserved.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Hidden;
					break;
				}
				break;
			// This device repeats the brightness-only style list of the first device group, but
			// without that group's chipset check or its ColorCycle case.
			case "VID_1462&PID_3FA4":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				case EnumStyle.Fixed:
				case EnumStyle.Off:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				case EnumStyle.BreathingEx:
				case EnumStyle.Off_BreathingEx:
				case EnumStyle.Fast_PulseEx:
				case EnumStyle.Music_ColorExchange:
				case EnumStyle.Off_Wave:
				case EnumStyle.static_switch_led:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Visible;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			// Off has no case label for this device, so it falls into the default branch and shows
			// levels like any other effect.
			case "VID_2516&PID_0051":
				switch (CLEDParser.List_PartItem[CurrentPartIndex].Style[CurrentStyleIndex])
				{
				// Only Fixed removes both sliders for this device.
				case EnumStyle.Fixed:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Hidden;
					break;
				// BreathingEx shows brightness entries 0 to 2 only.
				case EnumStyle.BreathingEx:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Collapsed;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Hidden;
					lblBright.Visibility = Visibility.Visible;
					break;
				// Any other style, Off included, shows all five speed levels and three brightness
				// levels.
				default:
					for (int i = 0; i < 5; i++)
					{
						listSpeedLevel[i].Visibility = Visibility.Visible;
						listBrightLevel[i].Visibility = (i < 3) ? Visibility.Visible : Visibility.Collapsed;
					}
					lblSpeed.Visibility = Visibility.Visible;
					lblBright.Visibility = Visibility.Visible;
					break;
				}
				break;
			}
		}
	}
}
