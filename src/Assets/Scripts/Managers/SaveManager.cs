/*
 * Keeps level progress and config values and persists them as XML in one PlayerPrefs string. The
 * manager serializes itself, so its public fields LevelData and Configs form the saved document.
 * Init reads that document back or starts fresh with the first level open, and pause or quit
 * writes it out. Level lookups binary-search LevelData, which relies on the list staying sorted by
 * ordinal name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Assets.Scripts.Model;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Managers
{
	[XmlRootAttribute("SaveData")]
	public class SaveManager : IManager
	{
		private const string saveDataKey = "saveData";
		private const string firstLevelName = "labFase01";
		private XmlSerializer serializer;

		#region Access Properties

		[XmlArray("LevelData"), XmlArrayItem("LevelInfo")]
		public List<LevelInfo> LevelData;

		[XmlElement("ConfigParameter")]
		public SerializableDictionary<string, object> Configs;

		#endregion

		#region IManager Overrides

		public void Init()
		{
			// create new deserializer
			serializer = new XmlSerializer(typeof(SaveManager));
			// An absent key yields the empty default, which selects the fresh-data branch below.
			var serialized = PlayerPrefs.GetString(saveDataKey, string.Empty);

			Debug.Log("saveData: " + serialized);

			// no save data
			if (string.IsNullOrEmpty(serialized))
			{
				// create config
				Configs = new SerializableDictionary<string, object>();

				// create level data
				LevelData = new List<LevelInfo>();
				LevelData.Add(new LevelInfo { Name = firstLevelName, IsOpen = true });
			}
			// load previously saved data
			else
			{
				SaveManager result;

				using (var reader = new StringReader(serialized))
					result = serializer.Deserialize(reader) as SaveManager;
				
				LevelData = result.LevelData;
				// Configs falls back to an empty dictionary when the saved XML had none.
				Configs = result.Configs ?? new SerializableDictionary<string, object>();
			}
		}

		private void flush()
		{
			// save as xml string
			var builder = new StringBuilder();
			
			using (TextWriter writer = new StringWriter(builder))
				serializer.Serialize(writer, this);
			
			PlayerPrefs.SetString(saveDataKey, builder.ToString());
			PlayerPrefs.Save();
		}

		public void FixedUpdate()
		{
			// do nothing
		}

		public void ApplicationPause()
		{
			flush();
		}

		public void ApplicationQuit()
		{
			flush();
		}

		#endregion

		#region Score Handling

		/// <summary>
		/// Result of SetScore: Best is true only when the new sum beat the stored best.
		/// </summary>
		public class ScoreInfo
		{
			public bool Best;
			public int Score;
		}

		public ScoreInfo SetScore(string levelName, CandyInfo[] candyInfo)
		{
			var test = new LevelInfo { Name = levelName };
			var index = LevelData.BinarySearch(test);

			// Unknown levels get an empty result (Score 0, Best false), and nothing is stored.
			if (index < 0 || LevelData[index].Name != levelName)
				return new ScoreInfo();

			var candySum = 0;
			var maskSum = 0;

			foreach (var candy in candyInfo)
			{
				candySum += candy.Score;
				// Id & 0x1F keeps the shift within 0 to 31, so ids 3 and 35 both set bit 3, and
				// ids 0 and 3 together give mask 9.
				maskSum |= (1 << (candy.Id & 0x1F));
			}

			// Only a strictly higher sum is recorded, and the collectible mask is replaced along
			// with it; a tie keeps the old mask.
			if (candySum > LevelData[index].BestScore)
			{
				LevelData[index].BestScore = candySum;
				LevelData[index].CollectibleMask = maskSum;

				return new ScoreInfo { Score = candySum, Best = true };
			}
			
			return new ScoreInfo { Score = candySum };
		}

		public LevelInfo GetScore(string levelName)
		{
			var test = new LevelInfo { Name = levelName };
			var index = LevelData.BinarySearch(test);
			return index < 0 ? null : LevelData[index];
		}

		#endregion

		#region Level Info

		[System.Serializable]
		public class LevelInfo : IComparable<LevelInfo>
		{
			public LevelInfo() { IsOpen = false; CollectibleMask = 0; BestScore = 0; }
			public bool IsOpen;
			public int CollectibleMask;
			public string Name;
			public int BestScore;
			
			/// <summary>
			/// Ordinal comparison sets the sort order that BinarySearch depends on, e.g.
			/// "labFase01" sorts before "labFase02".
			/// </summary>
			public int CompareTo(LevelInfo that) { return string.CompareOrdinal(this.Name, that.Name); }
		}

		public bool IsOpen(string levelName)
		{
			var test = new LevelInfo { Name = levelName };
			var index = LevelData.BinarySearch(test);
			return (index >= 0 && LevelData[index].IsOpen);
		}

		public void UnlockLevel(string levelName)
		{
			var test = new LevelInfo { Name = levelName };
			var index = LevelData.BinarySearch(test);
			
			if (index < 0)
			{
				// ~index turns a miss into the insertion point, keeping LevelData sorted for later
				// searches.
				index = ~index;
				LevelData.Insert(index, test);
			}
			
			LevelData[index].IsOpen = true;
		}

		#endregion

		#region Data Operators

		/// <summary>
		/// Does not touch Configs or PlayerPrefs; the reset list is written at the next pause or
		/// quit.
		/// </summary>
		public void ResetSaveData()
		{
			LevelData.Clear();
			LevelData.Add(new LevelInfo { Name = firstLevelName, IsOpen = true });
		}

		#endregion
	}
}
