/*
 * A WPF binding converter that turns a status value into tooltip text. The binding's converter
 * parameter names a resource string used as a format pattern, and a second resource chosen by the
 * status fills its {0}. SetSamuraiStatus maps an item's state to the status value that this
 * converter reads.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using PbResource;
using Qualeno.HelperFacade;

namespace PbCore
{
    [ValueConversion(typeof(System.Enum), typeof(string))]
    public class SumuraiStatusToolTipConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // These are direct casts, so value must be a SamuraiStatus and parameter must be a
            // string, or the cast throws.
            SamuraiStatus status = (SamuraiStatus)value;
            string resourceKey = (string)parameter;
            // This is the pattern named by the parameter, and it receives the status text as {0}.
            string reault = StringLoader.GlobalStringLoader.GetString(resourceKey);
            string key = string.Empty;
            switch ((SamuraiStatus)status)
            {
                case SamuraiStatus.InfoNotAnalysis:
                    key = StringLoader.GlobalStringLoader.GetString("TRAY_TIP_38_2");
                    break;

                case SamuraiStatus.InfoNotInDB:
                    key = StringLoader.GlobalStringLoader.GetString("TRAY_TIP_38_3");
                    break;

                case SamuraiStatus.WaitingForAnalysis:
                    // WaitingForAnalysis uses the same text as InfoNotAnalysis.
                    key = StringLoader.GlobalStringLoader.GetString("TRAY_TIP_38_2");
                    break;

                case SamuraiStatus.FinishedAnalysis:
                    key = StringLoader.GlobalStringLoader.GetString("TRAY_TIP_38_1");
                    break;
            }
            // A status outside the switch, or a resource that loads as empty, gives an empty
            // tooltip. For example, FinishedAnalysis with the pattern "State: {0}" gives "State: "
            // followed by the TRAY_TIP_38_1 text.
            return string.IsNullOrEmpty(key) ? string.Empty : string.Format(reault, key);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because writing a value back
            // throws.
            throw new Exception("The method or operation is not implemented.");
        }

        public static void SetSamuraiStatus(ISamuraiItemBase item)
        {
            // The item is cast to ISamuraiSearchItem, so it must implement that interface. States
            // not listed leave Status unchanged, and InfoNotAnalysis is never assigned here.
            switch (item.State)
            {
                case samurai_state.SAMURAI_STATE_INVALID:
                    ((ISamuraiSearchItem)item).Status = SamuraiStatus.InfoNotInDB;
                    break;

                case samurai_state.SAMURAI_STATE_NOT_ANALYZED:
                    ((ISamuraiSearchItem)item).Status = SamuraiStatus.WaitingForAnalysis;
                    break;
                
                case samurai_state.SAMURAI_STATE_ANALYZEDOK:
                    ((ISamuraiSearchItem)item).Status = SamuraiStatus.FinishedAnalysis;
                    break;
            } 
        }

        #endregion
    }
}
