using Newtonsoft.Json;

namespace Report.Common.Models.Charts
{
    /// <summary>
    /// The JSON of a chart part as Chart.js reads it (members without a value are left out).
    /// </summary>
    public static class ChartJson
    {
        public static string ToJson(this object chartPart)
        {
            return JsonConvert.SerializeObject(chartPart, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }
    }
}
