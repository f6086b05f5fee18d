/*
 * Collects key/value pairs through chained Add calls and returns that same dictionary from Build,
 * so a dictionary passed to the constructor is filled in place.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsParameterBuilder
{
    Dictionary<string, object> dictionary;

    public AnalyticsParameterBuilder(Dictionary<string, object> dictionary = null)
    {
        this.dictionary = (dictionary != null) ? dictionary : new Dictionary<string, object>();
    }

    public AnalyticsParameterBuilder() : this(null)
    {
    }

    public AnalyticsParameterBuilder Add(string key, object value)
    {
        // Dictionary.Add throws on a duplicate key, so each key can be added only once per
        // builder.
        dictionary.Add(key, value);
        return this;
    }

    public Dictionary<string, object> Build()
    {
        return dictionary;
    }
}
