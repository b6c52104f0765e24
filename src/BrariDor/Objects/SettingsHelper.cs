/*
 * Extension methods on AttributeValue that forward each query or toggle to the TimeStretchAttrs
 * and SupportScheduleAttrs instances held by CmnExternalSettings.ExtSettings, so callers can ask
 * an attribute directly about its state.
 */
namespace BrariDor.Objects
{
    public static class SettingsHelper
    {
        public static bool IsAttributeTimeStretched(this AttributeValue attr_val)
        {
            return CmnExternalSettings.ExtSettings.TimeStretchAttrs.IsAttributeTimeStretched(attr_val);
        }

        public static void SetAttributeTimeStretched(this AttributeValue attr_val, bool time_stretch_enable)
        {
            CmnExternalSettings.ExtSettings.TimeStretchAttrs.SetAttributeTimeStretched(attr_val, time_stretch_enable);
        }

        public static bool IsAttributeEnableForSupportSchedule(this AttributeValue attr_val)
        {
            return CmnExternalSettings.ExtSettings.SupportScheduleAttrs.IsAttributeEnabled(attr_val);
        }

        /// <summary>
        /// Enabling adds the attribute's lowercased name and ElemType to the support-schedule list
        /// if they are absent, and disabling removes them.
        /// </summary>
        public static void EnableAttibuteForSupportSchedule(this AttributeValue attr_val, bool enable)
        {
            CmnExternalSettings.ExtSettings.SupportScheduleAttrs.SetAttributeEnabled(attr_val, enable);
        }
    }
}
