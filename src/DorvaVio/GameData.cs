/*
 * Holds fixed per-fish and per-level tables, builds prefab paths, and loads or saves player
 * progress as JSON under one PlayerPrefs key. The fish and level lookups accept ids 1 to 10 and
 * return null for any other id.
 */
using UnityEngine;
using LitJson;

namespace DorvaVio
{
    public static class GameData  
    {
		/// <summary>
		/// Every read and write of saved progress uses this key, so changing it hides existing
		/// saves.
		/// </summary>
		public static string LocalDataKey = "fishwater";
		/// <summary>
		/// When true, each GetlocalData call deletes the save first, so every load returns fresh
		/// defaults.
		/// </summary>
		public static bool IsClearStorage = false;
		static public string[] resource()
        {
            return new string[] { 
			get3dPath("ai"),

			get3dPath("01") , 
			get3dPath("02") , 
			get3dPath("03") , 
			get3dPath("04") ,
			get3dPath("05") , 
			get3dPath("06") , 
			get3dPath("07") , 
			get3dPath("08") , 
			get3dPath("09") , 
			get3dPath("10") ,
			get3dPath("Sphere_hp"),
			get3dPath("aione"),
			};
        }
		public static string get3dPath(string s)
		{
			return "prefabs/" + s;
		}

		/// <summary>
		/// Each of these five tables has ten entries, one per id from 1 to 10; leveltimer values
		/// run from 180 to 600.
		/// </summary>
		public static int[] lockfishcoin= {2000,3000,4000,5000,8000,10000,12000,10000,10000,10000};
		public static float[] fishspeed= { 1.5f, 1.8f, 1.9f, 2f, 2.1f, 2.3f,2.5f,2.3f,2.3f,2.3f };
		public static int[] locklevelcoin = { 500, 800, 1000 , 1200,1500,2000,2000,2000,2000,2000 };
		public static int[] levelcoin = { 500, 600, 800 , 1000,1200,1500,1700,2000,2200,2500 };
		public static int[] leveltimer = { 3*60, 5*60,5*60,7*60,7*60,10*60,10*60,10*60,10*60,10*60 };
		/// <summary>
		/// The price shown for each id equals the matching lockfishcoin entry, and the speed shown
		/// is the fishspeed entry times 30, e.g. 1.5 gives 45 and 2.5 gives 75.
		/// </summary>
		public static string getfishdata(int id)
		{
			switch (id)
			{
				case 1: return "  条纹原豚\n价格: 2000\n速度： 45\n状态：成年";
				case 2: return "  花纹豚\n价格: 3000\n速度： 54\n状态：成年";
				case 3: return "   海鳗\n价格: 4000\n速度： 57\n状态：成年";
				case 4: return "   姥鲨\n价格: 5000\n速度： 60\n状态：成年";
				case 5: return "   虎鲸\n价格: 8000\n速度： 63\n状态：成年";
				case 6: return "  长须鲸\n价格:10000\n速度： 69\n状态：幼年";
				case 7: return "   喙鲸\n价格:12000\n速度： 75\n状态：成年";
				case 8: return "  领航鲸\n价格:10000\n速度： 69\n状态：成年";
				case 9: return "  宽吻豚\n价格:10000\n速度： 69\n状态：成年";
				case 10: return "  抹香鲸\n价格:10000\n速度： 69\n状态：幼年";
				default: return null;
            }
	
		}
		//获取本地数据
		static public FishData GetlocalData()
		{
			if (IsClearStorage==true)
            {
				PlayerPrefs.DeleteKey(LocalDataKey);
            }
			string json = "";
			if (PlayerPrefs.HasKey(LocalDataKey))
			{
				json = PlayerPrefs.GetString(LocalDataKey);
				return JsonMapper.ToObject<FishData>(json);
			}
			FishData data = new FishData();
			data.mcoin = 0;
			// Only the first fish and first level start unlocked, matching current ids of 1.
			data.mfishlock = new bool[]{true,false, false, false, false, false,false,false,false,false };
			data.mlevellock = new bool[] {true, false, false ,  false,false,false,false,false,false,false };
			data.mcurfishId = 1;
			data.mcurlevelId = 1; 
			data.msecret = false;
			json = JsonMapper.ToJson(data);
			// Saving the defaults now makes the next call take the stored-entry branch.
			PlayerPrefs.SetString(LocalDataKey, json);
			return data;
		}
		//存储本地数据
		static public void SavelocalData(FishData data)
		{
			string json = JsonMapper.ToJson(data);
			PlayerPrefs.SetString(LocalDataKey, json);
		}
		/// <summary>
		/// Returns a new array of two to five values for levels 1 to 10, or null otherwise, so
		/// callers must check for null.
		/// </summary>
		static public int[] getLevelDatas(int level)
		{
		
			switch (level)
			{
				case 1 : return new int[] { 2, 2 };
				case 2:  return new int[] { 1, 2,3};
				case 3: return new int[] { 2, 3, 4 };
				case 4: return new int[] { 3, 3, 4, 5 };
				case 5: return new int[] { 2, 3, 4, 6 };
				case 6: return new int[] { 2, 3, 3 ,4 ,5 };
				case 7: return new int[] { 2, 3, 4 ,4 ,6};
				case 8: return new int[] { 2, 3, 4 ,5,8 };
				case 9: return new int[] { 3, 3, 4, 6 ,9 };
				case 10: return new int[] { 4,4, 5, 8 ,10};
				default: return null;
			}
		}

    }

}
