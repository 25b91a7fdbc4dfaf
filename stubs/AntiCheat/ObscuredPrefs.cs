// Stands in for the Anti-Cheat Toolkit's ObscuredPrefs: int and bool prefs kept in PlayerPrefs in an
// obscured form tied to the device (the save format the game's data needs), with the device lock.
// Stored as: key -> hash of salt+key; value -> base64 of "<value>|<device hash>|<check>" XOR-ed with
// the bytes of salt+key.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes {
	public static class ObscuredPrefs {
		public enum DeviceLockLevel {
			None,
			Soft,
			Strict,
		}

		private const string SALT = "ObscuredPrefs:";

		private static DeviceLockLevel s_LockLevel = DeviceLockLevel.None;
		private static string s_DeviceHash;

		// Called each time a value saved on another device is read under a lock (it reads as missing).
		public static Action onPossibleForeignSavesDetected;

		// Soft is handled as Strict: only a value saved on this device is read.
		public static DeviceLockLevel lockToDevice{
			set{ s_LockLevel = value; }
		}

		public static void ForceLockToDeviceInit(){
			s_DeviceHash = hash(SALT + SystemInfo.deviceUniqueIdentifier);
		}

		public static void SetInt(string key, int value){
			PlayerPrefs.SetString(hash(SALT + key), encode(key, value.ToString(CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue){
			string text = decode(key);
			int result;
			if(text == null || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)){
				return defaultValue;
			}
			return result;
		}

		public static void SetBool(string key, bool value){
			SetInt(key, value ? 1 : 0);
		}

		public static bool GetBool(string key, bool defaultValue){
			return GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public static void Save(){
			PlayerPrefs.Save();
		}

		private static string deviceHash(){
			if(s_DeviceHash == null){
				ForceLockToDeviceInit();
			}
			return s_DeviceHash;
		}

		private static string encode(string key, string value){
			string body = value + "|" + deviceHash();
			return Convert.ToBase64String(xor(key, Encoding.UTF8.GetBytes(body + "|" + hash(body))));
		}

		// The stored value, or null when missing, unreadable, altered or (under a lock) foreign.
		private static string decode(string key){
			string hashedKey = hash(SALT + key);
			if(!PlayerPrefs.HasKey(hashedKey)){
				return null;
			}
			string[] parts;
			try{
				parts = Encoding.UTF8.GetString(xor(key, Convert.FromBase64String(PlayerPrefs.GetString(hashedKey)))).Split('|');
			}catch(FormatException){
				return null;
			}
			if(parts.Length != 3 || parts[2] != hash(parts[0] + "|" + parts[1])){
				return null;
			}
			if(s_LockLevel != DeviceLockLevel.None && parts[1] != deviceHash()){
				if(onPossibleForeignSavesDetected != null){
					onPossibleForeignSavesDetected();
				}
				return null;
			}
			return parts[0];
		}

		private static byte[] xor(string key, byte[] data){
			byte[] stream = Encoding.UTF8.GetBytes(SALT + key);
			for(int i=0;i<data.Length;i++){
				data[i] = (byte)(data[i] ^ stream[i % stream.Length]);
			}
			return data;
		}

		// FNV-1a, 64 bit, as 16 hex digits.
		private static string hash(string text){
			ulong h = 14695981039346656037UL;
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			for(int i=0;i<bytes.Length;i++){
				h = (h ^ bytes[i]) * 1099511628211UL;
			}
			return h.ToString("x16");
		}
	}
}
