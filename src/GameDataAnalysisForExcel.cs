/*
 * Loads game balance tables into fixed-size arrays that the getters return. If Data/GameData.xls
 * exists, each known sheet is first turned into a text file under Resources/GameData. Rows in
 * those files are joined by '#' and cells by '|'. LoadTxt then reads each text asset through
 * Resources and parses it into its array. The constructor runs the conversion before the load, and
 * the getters index the arrays without range checks.
 */
using System;
using System.Data;
using System.IO;
using UnityEngine;
using ExcelDataReader;

public class GameDataAnalysisForExcel {
	//道具价格
	int[] m_PropPrice;

	//GameConfig.nLanguage,index

	//金币购买
	GameData.GoldStuct[,] m_GoldPrice;

	//0.消灭车辆个数;1.赢取金币个数;2.得分
	GameData.CarData[] m_CarDatas;

	//解锁关卡得分
	GameData.SpaceData[] m_SpaceDatas;

	//修复价格
	GameData.RepairData[] m_RepairDatas;

	//转盘
	GameData.TurntableData[] m_TurntableDatas;

	public GameDataAnalysisForExcel () {
		// These sizes cap the rows each table can hold: 6 props, 4 languages by 6 shop items, 4
		// cars, LEVELMAX levels, 4 repairs, 8 turntable slots. A text file with more rows than
		// that makes LoadFile index out of range.
		m_PropPrice = new int[6];
		m_GoldPrice = new GameData.GoldStuct[4, 6];
		m_CarDatas = new GameData.CarData[4];
		m_SpaceDatas = new GameData.SpaceData[GameConfig.LEVELMAX];
		m_RepairDatas = new GameData.RepairData[4];
		m_TurntableDatas = new GameData.TurntableData[8];

		if (File.Exists (UnityEngine.Application.dataPath + "/Data/GameData.xls")) LoadXLS ();
		LoadTxt ();
	}

	//获取道具价格
	public int getPropPrice(PropType type) {
		// The enum value is used directly as the index, so it must be 0..5.
		return m_PropPrice [(int)type];
	}

	//获取金币购买(中文,index
	public GameData.GoldStuct getGoldPrice(int index) {
		// The first index is the language from GameConfig.nLanguage, so it must be 0..3.
		return m_GoldPrice[(int)GameConfig.nLanguage, index];
	}

	//获取解锁关卡得分
	public GameData.SpaceData getSpaceData(int index) {
		return m_SpaceDatas[index];
	}

	//获取游戏小车
	public GameData.CarData getCarData(int index) {
		return m_CarDatas[index];
	}

	//获取游戏血量购买数据
	public GameData.RepairData getRepairData(RepairType repairType) {
		return m_RepairDatas[(int)repairType];
	}

	//获取游戏转盘数据
	public GameData.TurntableData getTurntableData(int index) {
		return m_TurntableDatas[index];
	}
	//==============================GameData=======>>txt

	void analysisPropPrice(IExcelDataReader excelReader) {
		// Skips the header row (j == 0) and keeps rows 1..6, taking only column 1, so the file
		// reads like "v1#v2#...#v6".
		string dataLine = string.Empty;
		int j = 0;
		while (excelReader.Read()) {
			if (j==0) {
				j++;
				continue;
			}


			if (j>=7) {
				break;
			}

			// Every kept row after the first is prefixed with '#', so no separator leads or
			// trails.
			if (j!=1) {
				dataLine+="#";
			}

			for (int i = 0; i < excelReader.FieldCount; i++) {
				if (i==0) {
					continue;
				}
				string value=excelReader.IsDBNull(i)?string.Empty:Convert.ToString(excelReader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); 
				Debug.Log("excelReader.FieldCount = "+ excelReader.FieldCount);

				switch (i) {
				case 1:
					dataLine+=value;
					break;
				default:
					break;
				}
			}
			j++;

		}

		// CreateFile appends to an existing file, so the DeleteFile in LoadXLS is what keeps one
		// line per sheet.
		CreateFile (excelReader.Name, dataLine);
	}

	/// <summary>
	/// Keeps data rows 1..6, writing columns 1..8 as "a|b|c|d|e|f|g|h", which matches the six rows
	/// of eight cells that the loader reads.
	/// </summary>
	void analysisShopPrice(IExcelDataReader excelReader) {
		string dataLine = string.Empty;
		int j = 0;
		while (excelReader.Read()) {
			if (j==0) {
				j++;
				continue;
			}
			
			if (j>=7) {
				break;
			}

			// The first data row starts the line; later rows are preceded by '#'.
			if (j==1) {
				dataLine+="";
			} else {
				dataLine+="#";
			}
			
			for (int i = 0; i < excelReader.FieldCount; i++) {

				if (i==0) {
					continue;
				}
				string value=excelReader.IsDBNull(i)?string.Empty:Convert.ToString(excelReader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); 
				Debug.Log("excelReader.FieldCount = "+ excelReader.FieldCount);

				switch (i) {
				case 1:
					dataLine+=value+"|";
					break;
				case 2:
					dataLine+=value+"|";
					break;
				case 3:
					dataLine+=value+"|";
					break;
				case 4:
					dataLine+=value+"|";
					break;
				case 5:
					dataLine+=value+"|";
					break;
				case 6:
					dataLine+=value+"|";
					break;
				case 7:
					dataLine+=value+"|";
					break;
				case 8:
					dataLine+=value;
					break;
				default:
					break;
				}
			}
			j++;
			
		}

		CreateFile (excelReader.Name, dataLine);
	}

	void analysisTurntablePrice(IExcelDataReader excelReader) {
		// Rows 1..8 fill the eight turntable slots. Column 0 is kept as well here, so each row is
		// "col0|col1".
		string dataLine = string.Empty;
		int j = 0;
		while (excelReader.Read()) {
			if (j==0) {
				j++;
				continue;
			}
			
			// Stops after eight data rows, one per slot in m_TurntableDatas.
			if (j>=9) {
				break;
			}
			
			if (j==1) {
				dataLine+="";
			} else {
				dataLine+="#";
			}
			
			for (int i = 0; i < excelReader.FieldCount; i++) {

				string value=excelReader.IsDBNull(i)?string.Empty:Convert.ToString(excelReader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); 
				Debug.Log("excelReader.FieldCount = "+ excelReader.FieldCount);

				switch (i) {
				case 0:
					dataLine+=value+"|";
					break;
				case 1:
					dataLine+=value;
					break;
				default:
					break;
				}
			}
			j++;
			
		}
		
		CreateFile (excelReader.Name, dataLine);
	}

	void analysisCarPrice(IExcelDataReader excelReader) {
		// Rows 1..4, columns 1..5, give the five cells per car that LoadFile requires.
		string dataLine = string.Empty;
		int j = 0;
		while (excelReader.Read()) {
			if (j==0) {
				j++;
				continue;
			}
			
			if (j>=5) {
				break;
			}
			
			if (j==1) {
				dataLine+="";
			} else {
				dataLine+="#";
			}
			
			for (int i = 0; i < excelReader.FieldCount; i++) {
				if (i==0) {
					continue;
				}

				string value=excelReader.IsDBNull(i)?string.Empty:Convert.ToString(excelReader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); 
				Debug.Log("excelReader.FieldCount = "+ excelReader.FieldCount);

				switch (i) {
				case 1:
					dataLine+=value+"|";
					break;
				case 2:
					dataLine+=value+"|";
					break;
				case 3:
					dataLine+=value+"|";
					break;
				case 4:
					dataLine+=value+"|";
					break;
				case 5:
					dataLine+=value;
					break;
				default:
					break;
				}
			}
			j++;
			
		}
		
		CreateFile (excelReader.Name, dataLine);
	}

	void analysisSpacePrice(IExcelDataReader excelReader) {
		// Keeps only rows 1..3 with columns 1..2. Level entries past the third are left unset by
		// this path.
		string dataLine = string.Empty;
		int j = 0;
		while (excelReader.Read()) {

			if (j==0) {
				j++;
				continue;
			}

			// j > 3 allows j = 1, 2 and 3, which is three data rows.
			if (j>3) {
				break;
			}

			if (j==1) {
				dataLine+="";
			} else {
				dataLine+="#";
			}

			for (int i = 0; i < excelReader.FieldCount; i++) {
				if (i==0) {
					continue;
				}

				string value=excelReader.IsDBNull(i)?string.Empty:Convert.ToString(excelReader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); 
				Debug.Log("excelReader.FieldCount = "+ excelReader.FieldCount);
				switch (i) {
				case 1:
					dataLine+=value+"|";
					break;
				case 2:
					dataLine+=value;
					break;
				default:
					break;
				}
			}
			j++;
			
		}

		CreateFile (excelReader.Name, dataLine);
	}

	void analysisRepairPrice(IExcelDataReader excelReader) {
		// Rows 1..4, columns 1..2, give one "a|b" pair per RepairType slot.
		string dataLine = string.Empty;
		int j = 0;
		while (excelReader.Read()) {

			if (j==0) {
				j++;
				continue;
			}

			// j > 4 stops after four data rows, matching m_RepairDatas.
			if (j>4) {
				break;
			}

			if (j==1) {
				dataLine+="";
			} else {
				dataLine+="#";
			}


			for (int i = 0; i < excelReader.FieldCount; i++) {
				if (i==0) {
					continue;
				}
				string value=excelReader.IsDBNull(i)?string.Empty:Convert.ToString(excelReader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture); 
				Debug.Log("excelReader.FieldCount = "+ excelReader.FieldCount);
				switch (i) {
				case 1:
					dataLine+=value+"|";
					break;
				case 2:
					dataLine+=value;
					break;
				default:
					break;
				}
			}
			j++;
			
		}
		
		CreateFile (excelReader.Name, dataLine);
	}

	void LoadXLS ()
	{
		using FileStream stream = File.Open(UnityEngine.Application.dataPath + "/Data/GameData.xls", FileMode.Open, FileAccess.Read);

		// Opens the workbook read-only; the using declarations dispose the reader and the stream
		// when the method returns.
		Debug.Log ("stream="+stream.Length);
		// The .xls reader needs the legacy code pages, which .NET Core registers only on request.
		System.Text.Encoding.RegisterProvider (System.Text.CodePagesEncodingProvider.Instance);
		using IExcelDataReader excelReader = ExcelReaderFactory.CreateBinaryReader(stream);
		// 第一行是DB字段
		do
		{
			// Sheets are visited one by one; NextResult at the bottom moves to the next sheet.
			Debug.Log(excelReader.Name);
			// Runs for every sheet, including names with no parser, before the new text is
			// written.
			DeleteFile(excelReader.Name);
			// The sheet name picks the parser, and the same names are loaded back in LoadTxt;
			// sheets with other names are skipped.
			switch (excelReader.Name) {
			case "PropPrice":
				analysisPropPrice(excelReader);
				break;
			case "CarPrice":
				analysisCarPrice(excelReader);
				break;
			case "SpacePrice":
				analysisSpacePrice(excelReader);
				break;
			case "GamePrice":
				analysisRepairPrice(excelReader);
				break;
			case "Shop(Android)":
				analysisShopPrice(excelReader);
				break;
			case "Turntable":
				analysisTurntablePrice(excelReader);
				break;
			default:
				break;
			}

		} while (excelReader.NextResult());
	}
	protected void DeleteFile(string fileMame)
	{
		// Deleting a file that does not exist is not an error for File.Delete.
		File.Delete (UnityEngine.Application.dataPath+"/Resources/GameData/"+fileMame+".txt");
	}

	protected void CreateFile(string fileMame, string info)
	{
		StreamWriter sw;


		// Text files sit under Assets/Resources/GameData, where LoadFile finds them by name.
		FileInfo t = new FileInfo(UnityEngine.Application.dataPath+"/Resources/GameData/"+fileMame+".txt");

		Debug.Log ("t = "+t);

		// Creates the file on first write and appends otherwise.
		if(!t.Exists)
		{
			sw = t.CreateText();
		}
		else
		{
			sw = t.AppendText();
		}

	
		// WriteLine adds a line break after the last cell; Convert.ToInt32 accepts it as trailing
		// white space.
		sw.WriteLine(info);
		sw.Close();
		sw.Dispose();
	}

	void LoadTxt()
	{
		LoadFile("GameData", "PropPrice");
		LoadFile("GameData", "CarPrice");
		LoadFile("GameData", "SpacePrice");
		LoadFile("GameData", "GamePrice");
		LoadFile("GameData", "Shop(Android)");
		LoadFile("GameData", "Turntable");
	}

	void LoadFile(string path, string name)
	{
		// Resources.Load takes the path without ".txt" and returns null when no such asset exists,
		// so each file must be present.
		TextAsset textAsset = (TextAsset)Resources.Load(path + "/" + name, typeof(TextAsset));

		// StringSplitOptions.None keeps empty rows, so a stray '#' yields an empty row that fails
		// the cell-count check below.
		string[] saitemList = textAsset.text.Split(new string[] { "#" }, StringSplitOptions.None);

		switch (name) {
		case "PropPrice":
			for(int i=0; i<saitemList.Length; i++) {
				string[] saitems = saitemList[i].Split(new string[] { "|" }, StringSplitOptions.None);
				// A row with the wrong cell count ends the load at once. Rows already parsed are
				// kept, and that row and every later one stay unfilled. PropPrice rows need
				// exactly one cell.
				if(saitems.Length != 1) return;
				m_PropPrice[i] = Convert.ToInt32(saitems[0]);
			}
			break;
		case "CarPrice":
			for(int i=0; i<saitemList.Length; i++) {
				string[] saitems = saitemList[i].Split(new string[] { "|" }, StringSplitOptions.None);
				if(saitems.Length != 5) return;
				// Five integers per car, in sheet column order 1..5.
				m_CarDatas[i] = new GameData.CarData(Convert.ToInt32(saitems[0]), Convert.ToInt32(saitems[1]), Convert.ToInt32(saitems[2]), Convert.ToInt32(saitems[3]), Convert.ToInt32(saitems[4]));
			}
			break;
		case "SpacePrice":
			for(int i=0; i<saitemList.Length; i++) {
				string[] saitems = saitemList[i].Split(new string[] { "|" }, StringSplitOptions.None);
				if(saitems.Length != 2) return;
				// Row i fills level slot i, so the first text row is level 0.
				m_SpaceDatas[i] = new GameData.SpaceData(Convert.ToInt32(saitems[0]), Convert.ToInt32(saitems[1]));
			}
			break;
		case "GamePrice":
			for(int i=0; i<saitemList.Length; i++) {
				string[] saitems = saitemList[i].Split(new string[] { "|" }, StringSplitOptions.None);
				if(saitems.Length != 2) return;
				m_RepairDatas[i] = new GameData.RepairData(Convert.ToInt32(saitems[0]), Convert.ToInt32(saitems[1]));
			}
			break;
		case "Shop(Android)":
			for(int i=0; i<saitemList.Length; i++) {
				string[] saitems = saitemList[i].Split(new string[] { "|" }, StringSplitOptions.None);
				if(saitems.Length != 8) return;
				// Each shop row holds four price pairs, one per language index. For example, cells
				// 2 and 3 fill language 1 for that item.
				m_GoldPrice[0, i] = new GameData.GoldStuct(Convert.ToInt32(saitems[0]), Convert.ToInt32(saitems[1]));
				m_GoldPrice[1, i] = new GameData.GoldStuct(Convert.ToInt32(saitems[2]), Convert.ToInt32(saitems[3]));
				m_GoldPrice[2, i] = new GameData.GoldStuct(Convert.ToInt32(saitems[4]), Convert.ToInt32(saitems[5]));
				m_GoldPrice[3, i] = new GameData.GoldStuct(Convert.ToInt32(saitems[6]), Convert.ToInt32(saitems[7]));
			}
			break;
		case "Turntable":
			for(int i=0; i<saitemList.Length; i++) {
				string[] saitems = saitemList[i].Split(new string[] { "|" }, StringSplitOptions.None);
				if(saitems.Length != 2) return;
				m_TurntableDatas[i] = new GameData.TurntableData(Convert.ToInt32(saitems[0]), Convert.ToInt32(saitems[1]));
			}
			break;
		default:
			break;
		}
	}
}
