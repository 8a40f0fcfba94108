/*
 * Holds the data for one event hit. Category and action are stored as enum names or a given
 * string. m_value is the whole number of seconds since the previous GAB_Event was built, never
 * below 1.
 */
using UnityEngine;

public class GAB_Event
{
    public string m_category;
    public string m_action;
    public string m_label;
    public int m_value;

    public enum Category
    {
        Buy, GoTo, GameScena
    }

    public enum ActionGoTo
    {
        AssessGoogle, AssessRalvoro, CrossProm
    }

    public enum ActionGS
    {
        Default, Fruits
    }

    public GAB_Event(Category _category, ActionGoTo _action, string _label, float _valueTime)
    {
        m_category = _category.ToString();
        m_action = _action.ToString();
        m_label = _label;
        // m_timeInput is static and shared by all three constructors. For example, a previous
        // event at 10.0 and a _valueTime of 12.7 give 2. An equal or earlier time gives 0 or less,
        // which is raised to 1. The first event measures from 0.
        m_value = (int)(_valueTime - m_timeInput);
        if (m_value <= 0)
        {
            m_value = 1;
        }
        m_timeInput = _valueTime;
    }

    public GAB_Event(Category _category, ActionGS _action, string _label, float _valueTime)
    {
        m_category = _category.ToString();
        m_action = _action.ToString();
        m_label = _label;
        m_value = (int)(_valueTime - m_timeInput);
        if (m_value <= 0)
        {
            m_value = 1;
        }
        m_timeInput = _valueTime;
    }

    public GAB_Event(Category _category, string _action, string _label, float _valueTime)
    {
        m_category = _category.ToString();
        m_action = _action;
        m_label = _label;
        m_value = (int)(_valueTime - m_timeInput);
        if (m_value <= 0)
        {
            m_value = 1;
        }
        m_timeInput = _valueTime;
    }

    public static float m_timeInput = 0;
}
