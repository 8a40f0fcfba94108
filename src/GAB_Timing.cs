/*
 * Timing hit data whose time is the milliseconds since the previous GAB_Timing, measured on its
 * own static clock kept apart from GAB_Event's.
 */
using UnityEngine;

public class GAB_Timing
{
    public string m_category;
    public string m_userTimingVarName;
    public int m_timeInMS;
    public string m_timingLabel;

    public enum Category
    {
        BuyTest, GoTo, GameScena
    }

    public GAB_Timing(Category _category, string _userTimingVarName, float _valueTime, string _timingLabel)
    {
        m_category = _category.ToString();
        m_userTimingVarName = _userTimingVarName;
        // For example, 1.0 then 2.5 gives 1500; unlike GAB_Event, there is no minimum.
        m_timeInMS = (int)((_valueTime - m_timeInput) * 1000);
        m_timingLabel = _timingLabel;
        m_timeInput = _valueTime;
    }

    public static float m_timeInput = 0;
}
