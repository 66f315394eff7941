using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;

public class MRGReader : MonoBehaviour {
	private FileStream file;

	public UnityEngine.Object mrg;
	private string pth;

	private bool isEndian;

	private byte[] bytes;
	private BinaryReader stream;

	private Vector2 lastPoint;

	private string[] levelsNames;
	private int[] levelsStartByte; 
	private int easyNum, mediumNum, hardNum;


    //gui
	private bool viewOriginalMapsList = false;
	public Vector2 scrollPosition;


	void Start () {

        // The map file is big-endian, so readInt and readShort reverse the bytes on little-endian
        // hosts, which Unity targets usually are.
        isEndian = BitConverter.IsLittleEndian;

        pth = Path.Combine(Application.dataPath, mrg.name);
        file = File.Open(pth, FileMode.Open, FileAccess.Read, FileShare.Read);
        stream = new BinaryReader(file);

        readHeader();
        readMap(levelsStartByte[Array.IndexOf(levelsNames, PlayerPrefs.GetString("LoadLevelName"))]);

	}//Встроенная процедура Unity, при загрузке вызывается первой

    /// <summary>
    /// The header has three sections in order: easy, medium, hard. Each is a count followed by that
    /// many pairs of a 4-byte level offset and a zero-terminated name, so names and offsets share
    /// one index across all three sections.
    /// </summary>
    void readHeader()
    {
        ArrayList arrayString = new ArrayList();
        ArrayList arrayBytes = new ArrayList();
        //Читаем первый интежер, количество лёгких уровней
		easyNum = readInt();
        for(int i = 0; i < easyNum; i++) {
            arrayBytes.Add(readInt());
            arrayString.Add(readString());
        }

        mediumNum = (readInt());
        for(int i = 0; i < mediumNum; i++) {
            arrayBytes.Add(readInt());
            arrayString.Add(readString());
        }

        hardNum= (readInt());
        for(int i = 0; i < hardNum; i++) {
            arrayBytes.Add(readInt());
            arrayString.Add(readString());
        }
        levelsNames = arrayString.ToArray(typeof(string)) as string[];
        levelsStartByte = arrayBytes.ToArray(typeof(int)) as int[];
    }

    /// <summary>
    /// startByte must be one of the offsets read by readHeader. Otherwise IndexOf returns -1 and
    /// the name lookup throws.
    /// </summary>
    void readMap(int startByte)
    {
    	float dec = 5f; //делитель.
    	int index = System.Array.IndexOf(levelsStartByte, startByte);
    	Debug.Log("Name:"+levelsNames[index]);

    	MyTerrain terrain = gameObject.GetComponent<MyTerrain>();
    	if(terrain){
    		terrain.pointsCoord.Clear();
    	}

    	//Переходим по смещению к началу уровня.
    	file.Position = startByte + 1;

		uint pointsCount;
		
		//Количество, точек, минимальное и максимальное смещения в плоскости исходя из центра координат.
		int sdvigLeft = readInt() >> 16 << 3;
        int sdvigRight = readInt() >> 16 << 3;
        int sdvigTop = readInt() >> 16 << 3;
        int sdvigBotton = readInt() >> 16 << 3;

        // A count of 10 gives 19, so the loop runs j = 0..16 in steps of 2: nine deltas after the
        // start point, ten points in all.
        pointsCount = readShort() * 2 -1;


		//Точки начала.
		int cX = readInt();
		int cY = readInt();
		
		// All file coordinates are divided by 5, so a raw value of 50 becomes 10 world units.
		lastPoint = new Vector2(cX / dec, cY / dec);

		Debug.Log("Точек всего: "+pointsCount/2);
		

        float newX, newZ, byteX, byteZ;
        //Цикл перебора координат.
		for (int j = 0; j < pointsCount -2; j += 2)
		{
            // Each point is normally a pair of signed byte deltas. A value of -1 marks a point
            // stored instead as two full 32-bit deltas.
            byteX = stream.ReadSByte();
			int asd = (sbyte)byteX;
			if(byteX == -1)
			{
				//Далее следует полноценное 32 разрядное число.
				Debug.LogWarning("-1 BYTE!");
				newX = readInt() / dec;

				
				//И прочитаем ординату, тоже 32 разрядным числом.
                byteZ = readInt();
				if(byteZ > 127)
				{
					Debug.LogWarning(">127 Y!");
					byteZ = 0;
				}
				newZ = byteZ / dec;
			}
			else
			{
				//Первые два порядковых кода - значения сдвигов по осям абсцисс и ординат в 8
				//битах.

				//В первые чтём число отсчёта по X сдвигу.
				newX = byteX / dec;

				//И вторые - по оси ОY.
				newZ = stream.ReadSByte() / dec;
			}

			//Добавляем в общую кучу.
			terrain.pointsCoord.Add(new Vector2(lastPoint.x + newX, lastPoint.y + newZ));
			// Points are relative: each delta is added to the previous point, so one misread byte
			// shifts every later point.
			lastPoint = new Vector2(lastPoint.x + newX, lastPoint.y + newZ);
		}
        Debug.Log("Расставленно точек: "+terrain.pointsCoord.Count);

        // The collider, start and finish points, and bike placement are rebuilt only after the
        // whole outline is in pointsCoord.
        terrain.rebuildPolyCollider();
        terrain.setStartFinPointAuto();
        terrain.setBikerOnStart();

        //центрирование в области
        GameObject bg = GameObject.Find("Main Camera");
        bg.transform.position = new Vector3(terrain.bike.transform.position.x, terrain.bike.transform.position.y, -10);

    }



    //reading

    string readString()
    {
		// This scans forward to the zero byte, rewinds, reads the bytes before it, then jumps past
		// the terminator. A zero as the very first byte yields an empty name.
		int first = (int)this.file.Position;
		int end = first;
		byte i = 1;
		do {
			end = (int)this.file.Position;
		} while(this.stream.ReadByte() != 0);
		this.file.Position = first;
		
		byte[] bytes = this.stream.ReadBytes(end - first);
		string result = Encoding.Default.GetString(bytes);
		
		this.file.Position = end + 1;
		return result;
    }

    /// <summary>
    /// This reads 4 bytes as a big-endian signed int.
    /// </summary>
    int readInt()
    {
        byte[] bytes = new byte[4];
        for (int i = 0; i < bytes.Length; i++)//32 разрядное число - перебираем 4 байта
		{
            bytes[i] = this.stream.ReadByte();
        }

		if (this.isEndian)
            Array.Reverse(bytes);//Если у нас как и у всех нормальных людей то меняем местами, а если нет - то нет (biendan)
        return BitConverter.ToInt32(bytes, 0);
    }

    /// <summary>
    /// This reads 2 bytes as a big-endian unsigned short.
    /// </summary>
    uint readShort()
    {
        byte[] bytes = new byte[2];
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = this.stream.ReadByte();
        }

        if (this.isEndian)
              Array.Reverse(bytes);//Если у нас как и у всех нормальных людей то меняем местами, а если нет - то нет (biendan)

        return BitConverter.ToUInt16(bytes, 0);
    }

	/// <summary>
	/// The two 16-bit halves are each byte-swapped and exchanged. For example, 0x11223344 becomes
	/// 0x44332211.
	/// </summary>
	public static UInt32 SwapUInt32(UInt32 v)
    {
        return (UInt32)(((SwapUInt16((UInt16)v)) & 0xffffu) << 16) | ((SwapUInt16((UInt16)(v >> 16))) & 0xffffu);
    }
    public static UInt16 SwapUInt16(UInt16 v)
    {
        // 0x1234 becomes 0x3412.
        return (UInt16)(((v & 0x00ff) << 8) | ((v >> 8) & 0x00ff));
    }


    //Встроенная процедура Unity, каждый кадр
    void Update () {

	}

    
    void OnGUI()
    {
    	//вывод оригинальных карт на выбор
    	if (GUI.Button(new Rect((Screen.width-380), 10, 180, 20), "Загрузить из оригинала")){
    		// Each press of the button flips the list between shown and hidden.
    		if(viewOriginalMapsList == true) viewOriginalMapsList = false;
    		else if(viewOriginalMapsList == false) viewOriginalMapsList = true;
    	}

    	if(viewOriginalMapsList){
    		GUILayout.BeginArea(new Rect((Screen.width-380), 30, 180, 200));
    		scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width (130), GUILayout.Height (150));
  			// GUILayout Menues
  			for(var i = 0; i < levelsNames.Length;i++){
  				if(GUILayout.Button (levelsNames[i])){
  					// Choosing a level rebuilds the terrain from that offset and closes the list.
  					readMap(levelsStartByte[i]);
  					viewOriginalMapsList = false;

  				}
  			}

  			GUILayout.EndScrollView();
  			GUILayout.EndArea();
  		}
    }

    void OnDestroy(){
        // The stream stays open while the race lasts because readMap seeks in it on every level
        // change.
        file.Close();
    }

}
