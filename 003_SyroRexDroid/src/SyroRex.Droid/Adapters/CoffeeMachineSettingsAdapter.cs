/*
 * Shows the coffee machine settings as a recycler list and writes each change straight to the
 * machine. Boolean settings get a switch layout; every other setting gets a plain row whose tap
 * opens a dialog chosen by the setting's type. The row's position is stored in the view's Tag so
 * the handlers can find the setting again. Every change goes through Write, which sends that one
 * setting through the settings service and then rebinds the whole list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid.Adapters;
using SyroRex.Model.CoffeeMachineSettings;
using SyroRex.Services.CoffeeMachineSettings;
using SyroRex.Services.Localization;

namespace SyroRex.Droid
{
    /// <summary>
    /// Rows of the machine settings: selectable values (dialog), switches, times (typed as HH:mm) and commands (run
    /// after a confirmation). Each change is written to the machine.
    /// </summary>
    public class CoffeeMachineSettingsAdapter : RecyclerView.Adapter
    {
        private const int RowView = 0;
        private const int BooleanView = 1;

        /// <summary>
        /// Kept by reference; the positions stored in view Tags index into this list.
        /// </summary>
        private readonly List<CoffeeMachineSetting> _settings;

        public CoffeeMachineSettingsAdapter(List<CoffeeMachineSetting> settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Looked up in the default container on every access.
        /// </summary>
        private static ILocalizationService Localization => Ioc.Default.GetRequiredService<ILocalizationService>();

        #region RecyclerView.Adapter

        public override int ItemCount => _settings.Count;

        /// <summary>
        /// Only boolean settings use the switch layout; this type decides which layout
        /// OnCreateViewHolder inflates.
        /// </summary>
        public override int GetItemViewType(int position) => _settings[position] is CoffeemachineSettingBoolean ? BooleanView : RowView;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return RowViewHolder.Inflate(parent, viewType == BooleanView ? Resource.Layout.listitem_boolean : Resource.Layout.listitem_row);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            CoffeeMachineSetting setting = _settings[position];
            RowViewHolder row = (RowViewHolder)holder;

            row.Title.Text = setting.Title;
            // Settings without a subtitle get an empty one, so a recycled row does not keep an
            // earlier text.
            row.Subtitle.Text = (setting as CoffeeMachineSettingWithSubTitle)?.SubTitle ?? string.Empty;
            row.ItemView.Tag = position;

            if (setting is CoffeemachineSettingBoolean boolean)
            {
                SwitchCompat switchBoolean = row.ItemView.FindViewById<SwitchCompat>(Resource.Id.switch_boolean);
                // Detaching first keeps the assignment to Checked below from firing the handler
                // and writing to the machine, and keeps a recycled view from holding the handler
                // twice.
                switchBoolean.CheckedChange -= SwitchCheckedChange;
                // The switch is off only when the selected value equals the first key; any other
                // value, such as the last of two keys, shows it on.
                switchBoolean.Checked = !boolean.SelectedValue.SequenceEqual(boolean.SelectableValues.Keys.First());
                switchBoolean.Tag = position;
                switchBoolean.CheckedChange += SwitchCheckedChange;
                // Switch rows return before the click handler is attached, so tapping them opens
                // no dialog.
                return;
            }

            // Times show as, for example, 07:05, and rows with a subtitle show no value. The rest
            // show the label whose key bytes equal the selected value, with null text when none
            // matches.
            row.Value.Text = setting switch
            {
                CoffeeMachineSettingTime time => time.DateTimeValue.ToString("HH:mm", CultureInfo.InvariantCulture),
                CoffeeMachineSettingWithSubTitle _ => string.Empty,
                _ => setting.SelectableValues.FirstOrDefault(v => v.Key.SequenceEqual(setting.SelectedValue)).Value
            };
            // Remove then add, so a recycled view keeps exactly one handler.
            row.ItemView.Click -= RowClicked;
            row.ItemView.Click += RowClicked;
        }

        #endregion

        #region Changes

        private void SwitchCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            CoffeeMachineSetting setting = _settings[(int)((View)sender).Tag];
            List<byte[]> keys = setting.SelectableValues.Keys.ToList();
            // Checked picks the last key and unchecked the first, the inverse of the mapping used
            // when binding.
            setting.SelectedValue = e.IsChecked ? keys.Last() : keys.First();
            Write(setting);
        }

        private void RowClicked(object sender, EventArgs e)
        {
            View view = (View)sender;
            CoffeeMachineSetting setting = _settings[(int)view.Tag];

            switch (setting)
            {
                // Commands are sent only after the user confirms; Cancel closes the dialog and
                // changes nothing.
                case CoffeeMachineSettingCommand command:
                    new AlertDialog.Builder(view.Context)
                        ?.SetTitle(command.Title)
                        ?.SetMessage(command.ConfirmationText)
                        ?.SetPositiveButton(Localization.GetString("App_Ok"), (s, args) =>
                        {
                            command.Status = SettingsCommandStatus.RequestForCommandToBeSent;
                            Write(command);
                        })
                        ?.SetNegativeButton(Localization.GetString("App_Cancel"), (s, args) => { })
                        ?.Show();
                    break;

                case CoffeeMachineSettingTime time when time.IsWritable:
                    EditText input = new EditText(view.Context) { Text = time.DateTimeValue.ToString("HH:mm", CultureInfo.InvariantCulture) };
                    new AlertDialog.Builder(view.Context)
                        ?.SetTitle(time.Title)
                        ?.SetView(input)
                        ?.SetPositiveButton(Localization.GetString("App_Ok"), (s, args) =>
                        {
                            // Text that does not match h:mm leaves the time unchanged and writes
                            // nothing; the dialog still closes.
                            if (TimeSpan.TryParseExact(input.Text, @"h\:mm", CultureInfo.InvariantCulture, out TimeSpan value))
                            {
                                // Only the time of day is replaced and the old date part stays;
                                // for example, 2 h 15 min gives that same date at 02:15.
                                time.DateTimeValue = time.DateTimeValue.Date + value;
                                Write(time);
                            }
                        })
                        ?.SetNegativeButton(Localization.GetString("App_Cancel"), (s, args) => { })
                        ?.Show();
                    break;

                // Read-only times and rows with a subtitle ignore taps.
                case CoffeeMachineSettingTime _:
                case CoffeeMachineSettingWithSubTitle _:
                    break;

                default:
                    List<byte[]> keys = setting.SelectableValues.Keys.ToList();
                    // Declared before the builder runs so the selection callback can close the
                    // dialog that Show returns.
                    AlertDialog dialog = null;
                    dialog = new AlertDialog.Builder(view.Context)
                        ?.SetTitle(setting.Title)
                        ?.SetSingleChoiceItems(setting.SelectableValues.Values.ToArray(), keys.FindIndex(k => k.SequenceEqual(setting.SelectedValue)), (s, args) =>
                        {
                            // Picking an entry closes the dialog and writes at once; there is no
                            // OK button.
                            setting.SelectedValue = keys[args.Which];
                            dialog?.Dismiss();
                            Write(setting);
                        })
                        ?.SetNegativeButton(Localization.GetString("App_Cancel"), (s, args) => { })
                        ?.Show();
                    break;
            }
        }

        private async void Write(CoffeeMachineSetting setting)
        {
            ICoffeeMachineSettingsService service = Ioc.Default.GetRequiredService<ICoffeeMachineSettingsService>();
            await service.WriteSettings(new[] { setting });
            if (setting is CoffeeMachineSettingCommand)
            {
                // a factory reset changes the other settings: show what the machine holds now
                await service.ReadSettings();
            }
            // Rebinds all rows so every switch and value shows the current state of the settings
            // after the write.
            NotifyDataSetChanged();
        }

        #endregion
    }
}
