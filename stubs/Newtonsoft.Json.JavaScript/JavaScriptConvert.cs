// Stands in for Json.NET 1.x Newtonsoft.Json.JavaScriptConvert (not in any served Newtonsoft.Json):
// SerializeObject hands the work on to the served Newtonsoft.Json's JsonConvert.
namespace Newtonsoft.Json
{
    public static class JavaScriptConvert
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
