using System;
using System.Collections;
using System.Collections.Generic;

namespace CJSON
{
	public class JSONObjectExt
	{
		public JSONObjectExt()
		{
		}
		
		// convenience function to transform a hash into json
		public static string encode(System.Object o)
		{
			// Only null, strings, ArrayList, Dictionary<string, object> and primitives are
			// converted; any other type yields null here, and so does encode.
			JSONObject jsonO = jsonObjectify(o);
			return jsonO == null ? null : jsonO.print() ;
		}
		
		public static JSONObject decode(string encodedStr)
		{
			JSONObject theJson = new JSONObject(encodedStr);
			return theJson;
		}
		
		// actual function to handle conversion
		public static JSONObject jsonObjectify(System.Object o)
		{
			JSONObject jsonO = null;
			// A null value or element becomes a JSON null.
			if (o == null)
			{
				return new JSONObject();
			}
			
			// Exact type match: a subclass of ArrayList or a Dictionary with other type arguments
			// falls through and returns null.
			Type objType = o.GetType() ;
			if (objType == typeof(System.String))
			{
				jsonO = new JSONObject();
				jsonO.type = JSONObject.Type.STRING;
				jsonO.str = (string)o;
			}
			else if (objType == typeof(System.Collections.ArrayList))
			{
				jsonO = new JSONObject();
				jsonO.type = JSONObject.Type.ARRAY;
				foreach (System.Object item in (ArrayList)o)
				{
					jsonO.Add(jsonObjectify(item));
				}
				
			}
			else if (objType == typeof(System.Collections.Generic.Dictionary<string, System.Object>))
			{
				jsonO = new JSONObject();
				jsonO.type = JSONObject.Type.OBJECT;
				
				
				foreach (KeyValuePair<string, System.Object> pair in (Dictionary<string, System.Object>)o)
				{
					jsonO.AddField(pair.Key, jsonObjectify(pair.Value));
				}
			}
			else if (objType.IsPrimitive)
			{
				if (typeof(System.Boolean) == objType)
				{
					jsonO = new JSONObject();
					jsonO.type = JSONObject.Type.BOOL;
					jsonO.b = (bool)o;
				}
				else
				{
					// Every non-bool primitive, char included, becomes a double, so large longs
					// can lose precision.
					double doubleVal = Convert.ToDouble(o);
					jsonO = new JSONObject();
					jsonO.type = JSONObject.Type.NUMBER;
					jsonO.n = doubleVal;
					
				}
			}
			
			return jsonO;
		}
		
		
	}
}
