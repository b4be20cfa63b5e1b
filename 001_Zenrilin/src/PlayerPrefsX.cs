/*
 * Stores arrays and vectors in PlayerPrefs as one string, joining elements with '|' for bools,
 * ints and floats, and with a newline or a given char for strings. Each getter splits the stored
 * string and converts the parts with Convert, so a key written by one setter should only be read
 * by the matching getter. For a missing key, getters return an empty array; the default overloads
 * instead return an array of defaultSize filled with defaultValue.
 */
using UnityEngine;
using System.Text;
using System;

public static class PlayerPrefsX{
	public static bool SetVector3(string key, Vector3 vector){
		// Saved as a three-element float array, so GetVector3 and GetFloatArray read the same key.
		return PlayerPrefsX.SetFloatArray(key, new float[]{vector.x,vector.y,vector.z});
	}

	public static Vector3 GetVector3(string key) {
		
		float[] floatArray = PlayerPrefsX.GetFloatArray(key);
		
		// A missing key gives an empty array, so the result is Vector3.zero; values past the third
		// are ignored.
		if(floatArray.Length < 3) {
			return Vector3.zero;
		}
		
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	public static bool SetBoolArray(string key, params bool[] boolArray){
		// An empty array is not written and returns false, so the key keeps any old value; reading
		// a missing key later gives an empty array.
		if(boolArray.Length == 0) {
			return false;
		}
		
		StringBuilder builder = new StringBuilder();
		
		// Separators go only between elements; for example, true, false, true is stored as
		// True|False|True.
		for(int i = 0; i < boolArray.Length - 1; i++) {
			builder.Append(boolArray[i]).Append("|");
		}
		builder.Append(boolArray[boolArray.Length-1]) ;
		
		try {
			PlayerPrefs.SetString(key, builder.ToString());
		} catch {
			return false;
		}
		
		return true;
	}
	
	public static bool[] GetBoolArray(string key) {
		if(PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] boolArray = new bool[stringArray.Length];
			for(int i = 0; i < stringArray.Length; i++) {
				// Each part must parse as a bool, or Convert throws.
				boolArray[i] = Convert.ToBoolean(stringArray[i]);
			}
			return boolArray;
		
		}else {
			return new bool[0];
		}
	}
	
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize){
		if(PlayerPrefs.HasKey(key)) {
			// A stored array is returned as it is, whatever its length compared with defaultSize.
			return PlayerPrefsX.GetBoolArray(key);
		
		}else {
			bool[] boolArray = new bool[defaultSize];
			for(int i = 0; i < defaultSize; i++) {
				boolArray[i] = defaultValue;
			}
			return boolArray;
		}
	}
	
	public static bool SetIntArray(string key, params int[] intArray) {
		if(intArray.Length == 0) {
			return false;
		}
		
		StringBuilder builder = new StringBuilder();
		
		for(int i = 0; i < intArray.Length - 1; i++) {
			builder.Append(intArray[i]).Append("|");
		}
		builder.Append(intArray[intArray.Length-1]) ;
		
		try {
			PlayerPrefs.SetString(key, builder.ToString());
		} catch {
			return false;
		}
		
		return true;
	}
	
	public static int[] GetIntArray(string key) {
		if(PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] intArray = new int[stringArray.Length];
			for(int i = 0; i < stringArray.Length; i++) {
				intArray[i] = Convert.ToInt32(stringArray[i]);
			}
			return intArray;
		
		}else {
			return new int[0];
		}
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize){
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefsX.GetIntArray(key);
			
		}else {
			int[] intArray = new int[defaultSize];
			for(int i = 0; i < defaultSize; i++) {
				intArray[i] = defaultValue;
			}
			return intArray;
		}
	}
	
	public static bool SetFloatArray(string key, params float[] floatArray){
		if(floatArray.Length == 0) {
			return false;
		}
		
		StringBuilder builder = new StringBuilder();
		
		for(int i = 0; i < floatArray.Length - 1; i++) {
			builder.Append(floatArray[i]).Append("|");
		}
		builder.Append(floatArray[floatArray.Length-1]) ;
		
		try {
			PlayerPrefs.SetString(key, builder.ToString());
		} catch {
			return false;
		}
		
		return true;
	}
	
	public static float[] GetFloatArray(string key){
		if(PlayerPrefs.HasKey(key)) {
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] floatArray = new float[stringArray.Length];
			for(int i = 0; i < stringArray.Length; i++) {
				// StringBuilder.Append and Convert.ToSingle both use the current culture, so
				// values read back as written only under the same culture.
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			}
			return floatArray;
			
		}else {
			return new float[0];
		}
	}
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize){
		if(PlayerPrefs.HasKey(key)) {
			return GetFloatArray(key);
			
		}else {
			float[] floatArray = new float[defaultSize];
			for(int i = 0; i < defaultSize; i++) {
				floatArray[i] = defaultValue;
			}
			return floatArray;
		}
	}
	
	public static bool SetStringArray(string key, char separator, params string[] stringArray) {
		if(stringArray.Length == 0) {
			return false;
		}
		
		try {
			// An element that contains the separator comes back as several elements when read.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		} catch {
			return false;
		}
		
		return true;
	}
	
	public static bool SetStringArray(string key, params string[] stringArray) {
		
		if(!PlayerPrefsX.SetStringArray(key, "\n"[0], stringArray)) {
			return false;
		}
		 
		return true;
	}
	
	public static string[] GetStringArray(string key, char separator) {
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
			
		}else {
			return new string[0];
		}
	}
	
	public static string[] GetStringArray(string key){
		if(PlayerPrefs.HasKey(key)) {
			// A stored key always yields at least one element; an empty stored string gives one
			// empty string.
			return PlayerPrefs.GetString(key).Split("\n"[0]);
			
		}else {
			return new string[0];
		}
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize) {
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key).Split(separator);
			
		}else {
			string[] stringArray = new string[defaultSize];
			for(int i = 0; i < defaultSize; i++) {
				stringArray[i] = defaultValue;
			}
			return stringArray;
		}
	}
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize){
		return PlayerPrefsX.GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}
}
