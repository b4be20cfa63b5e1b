/*
 * Reads JSON with JsonFx, either from a TextAsset loaded by its Resources path or from a raw
 * string, and deserializes it into T or T[]. GetJsonFromText only logs each line of an asset's
 * text. The fields t and reader are separate from the locals of the same names inside the loading
 * methods.
 */
using UnityEngine;
using System.IO;
using JsonFx.Json;

public class JsonReader : MonoBehaviour
{
	
	public TextAsset t;
	StringReader reader;
	
	public T GetJsonFromFile<T>(string file)
	{
		TextAsset t = (TextAsset)Resources.Load(file, typeof(TextAsset));
		StringReader reader = new StringReader(t.text);
		string jsonTextData = reader.ReadToEnd();
		
		T jsonValue = JsonFx.Json.JsonReader.Deserialize<T>(jsonTextData);
		reader.Close();
		
		return jsonValue;
	}
	
	public T[] GetJsonFromFileToList<T>(string file)
	{
		TextAsset t = (TextAsset)Resources.Load(file, typeof(TextAsset));
		StringReader reader = new StringReader(t.text);
		string jsonTextData = reader.ReadToEnd();
		
		T[] jsonValue = JsonFx.Json.JsonReader.Deserialize<T[]>(jsonTextData);
		reader.Close();
		
		return jsonValue;
	}
	
	public void GetJsonFromText(TextAsset file)
	{
		
		reader = new StringReader(file.text);    //jsonデータから文字を読み取る
		
		if (reader == null){
			Debug.Log("not found or not readable");
		}
		else {
			string str;
			while((str = reader.ReadLine()) != null)
			{
				Debug.Log("-->" + str);
			}
		}
	}
	
	public T[] GetJsonFromTextToList<T>(string text)
	{
		return JsonFx.Json.JsonReader.Deserialize<T[]>(text);
	}
}
