using UnityEngine;

public class IDGenerator : MonoBehaviour
{

    public int _randomSeed;
    public int _rangeMin;
    public int _rangeMax;
    public int _id;
	
	public int[] _newCollection;
	
	public int _CollectLenght;
	
	public string filename;
	
	public string text;
	
	private void Start()
	{
		
		// A negative length throws here; zero gives an empty file on each button press.
		_newCollection = new int[_CollectLenght];
		
        Random.seed = System.DateTime.Now.Millisecond;
	}

    void OnGUI()
    {
		if(GUI.Button(new Rect(20,20, 200, 50), "Генерировать"))
		{
			for (int i =0;i<_newCollection.Length ;i++ )
			{
		        // The integer overload excludes _rangeMax, so values run from _rangeMin to
		        // _rangeMax - 1.
		        _newCollection[i] = Random.Range(_rangeMin, _rangeMax);	
				text=text+_newCollection[i]+"\n";
			}
			
			WriteNewFile();
		}
		
		
		GUI.Box(new Rect(20,70, 200, 50),""+_id);
    }
	
	void Update ()
	{
	}
	//Метод WriteNewFile() создаёт текстовый файл с именем filename и записывает в него строку text.  
	public void WriteNewFile(){
		
		//Имя файла и его расположение
		System.IO.StreamWriter theWriter = new System.IO.StreamWriter(Application.dataPath+"/Resources/IDCollect/" + filename + ".txt");
		//Начало записи
		theWriter.WriteLine(text);
		//Конец записи
		theWriter.Close();
		
		print(Application.dataPath+"/"+filename);
		
		// Cleared so that the next press writes only its own numbers.
		text=string.Empty;
	}
}
