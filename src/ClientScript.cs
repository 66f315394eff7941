/*
 * Drives the online two-player race through the PlayerIO multiplayer service, using static members
 * that the whole game shares. Connect and RetConnect join a numbered waiting room. There the
 * client either creates a party or joins one from the list the server returns. A ChoosesStart
 * message then moves the client into a race room through ConnectToRace. connection_OnMessage
 * receives every message: it logs it, advances the shared Status and stores the opponent's
 * reported position, velocity and rotation, which UpdateTransform, called repeatedly with the
 * track's ground points, eases the opponent's bike toward while keeping it above the ground.
 */
using UnityEngine;
using System.Collections;
using PlayerIOClient;
using System.Collections.Generic;
using System;


public class ClientScript : MonoBehaviour
{
	/// <summary>
	/// Counts zero-valued pings received while waiting for an opponent; once there are more than
	/// maxNumPing of them, the party creation is sent again.
	/// </summary>
	private  static int timerUnSinc=0;
	private  static int maxNumPing=20;
	/// <summary>
	/// Pings sent with no reply since the last one arrived; sendPing reports failure once this
	/// exceeds maxNumPing, so the 21st unanswered ping returns false.
	/// </summary>
	private  static int numEmptyPing=0;

	/// <summary>
	/// Set true on entering a race room, and false once this client creates a named party or joins
	/// one.
	/// </summary>
	public static bool isLeftOpponent=false;
	/// <summary>
	/// Suffix of the waiting-room name, so 2 gives the room waiting2; ChangeRoom increments it,
	/// while ChangeRoomTo and LeftOpponent set it directly.
	/// </summary>
	private static int roomNum=0;

	/// <summary>
	/// Stage of the multiplayer flow. The Send methods and incoming server messages set it;
	/// SendSinc, SendWin, SendLoose and UpdateTransform read it.
	/// </summary>
	public  enum Status
	{
		NONE,
		CONNECTING,
		CREATEPARTY,
		CHOOSE_TRACK,
		WAITING_OPPONENT,
		ANSWER_READY,
		WAITING_OPPONENT2,
		GAME,
		LOOSE,
		WIN
	}

	/// <summary>
	/// One entry of the server's party list, filled field by field from a ListParty message and
	/// passed back to connectToParty to join that party.
	/// </summary>
	public  class Party : MonoBehaviour
	{
		public int id;
		public int tournamentPos;
		public int itemPos;
		public string trackName;
		public string namename;
	}




	/// <summary>
	/// Becomes true on the first message received after a connect, and gates the sending of sync,
	/// win and loss messages.
	/// </summary>
	private static bool active=false;
	static public int timerConnecting;
	public static Status status=Status.NONE;

	static private Client client;
	static private Connection connection;

	public static string NameRoom=string.Empty;
	/// <summary>
	/// Newest first, since every message is inserted at index 0; ShowMess draws from the front.
	/// </summary>
	public static List<Message> messages = new List<Message>();
	static private List<Party> availableParty = new List<Party>();


	private static GameObject enemyBike;
	/// <summary>
	/// Target position for the opponent bike, extrapolated from the latest SinToClient;
	/// deltaRotation is the rotation in degrees still to be applied.
	/// </summary>
	private static Vector3 aimPos;
	private static float deltaRotation;

	public static int currentParty;
	public static bool setMoto=false;

	public static bool isPvP=false;
	/// <summary>
	/// Resets state and joins the waiting room for the current roomNum, then requests the party
	/// list and moves to CREATEPARTY. The work happens in asynchronous callbacks, so status stays
	/// CONNECTING until the room is joined.
	/// </summary>
	public static void Connect (string name)
	{
		isPvP=true;
		status=Status.CONNECTING;
		active=false;
		timerConnecting=0;
		PlayerIO.Connect(
			"your-game-id",          //Game id
			"Public",                  //Connection id
			name,                   //The user email
			null,                   //The auth arg
			null,                   // private servers
			delegate(Client cl) {
			Debug.Log("joned to server");
			client=cl;
			client.Multiplayer.CreateJoinRoom("waiting"+roomNum, "WaitingRoom",true, null,null,delegate(Connection con) {
				Debug.Log("joned to room");
				connection=con;
				connection.OnMessage += connection_OnMessage;
				refreshListParty();
				status=Status.CREATEPARTY;//create party
				// If Disconnect ran while the join was pending, it cleared isPvP; setting the flag
				// again lets Disconnect close the newly joined connection.
				if(isPvP==false)
				{
				   isPvP=true;
				   Disconnect();
				}
			},delegate(PlayerIOError errrow) {
				Debug.Log("don't connect to room: " +errrow);
			});

		},delegate(PlayerIOError errrow) {
			Debug.Log("don't connect to server: " +errrow);
		});
	}
	
	
	/// <summary>
	/// Like Connect, but reloads the current scene once the room is joined and at once recreates
	/// the party under the stored NameRoom. Status is set to CREATEPARTY afterwards only for the
	/// main menu; otherwise it stays at WAITING_OPPONENT, as set by SendCreateParty.
	/// </summary>
	public static void RetConnect (string name,bool isMainMenu)
	{
		isPvP=true;
		status=Status.CONNECTING;
		active=false;
		PlayerIO.Connect(
			"your-game-id",          //Game id
			"Public",                  //Connection id
			name,                   //The user email
			null,                   //The auth arg
			null,                   // private servers
			delegate(Client cl) {
			Debug.Log("joned to server");
			client=cl;
			client.Multiplayer.CreateJoinRoom("waiting"+roomNum, "WaitingRoom",true, null,null,delegate(Connection con) {
				Application.LoadLevel(Application.loadedLevel);
				Debug.Log("joned to room");
				connection=con;
				connection.OnMessage += connection_OnMessage;
				refreshListParty();
				SendCreateParty(string.Empty);//create party
				if(isPvP==false)
				{
					isPvP=true;
					Disconnect();
				}
				if(isMainMenu==true)
				{
				status=Status.CREATEPARTY;//create party
				}
			},delegate(PlayerIOError errrow) {
				Debug.Log("don't connect to room: " +errrow);
			});
			
		},delegate(PlayerIOError errrow) {
			Debug.Log("don't connect to server: " +errrow);
		});
	}


	/// <summary>
	/// Leaves any non-PvP session, then joins race room raceN for the given room number and
	/// remembers the party id, which sendStartRace sends when the server's firstMess arrives.
	/// </summary>
	public static void ConnectToRace (string name,int room,int party)
	{

		if(isPvP==false)
		{
			isPvP=true;
			Disconnect();
		}
		isPvP=true;
		status=Status.CONNECTING;
		isLeftOpponent=true;
		active=false;
		PlayerIO.Connect(
			"your-game-id",          //Game id
			"Public",                  //Connection id
			name,                   //The user email
			null,                   //The auth arg
			null,                   // private servers
			delegate(Client cl) {
			Debug.Log("joned to server");
			client=cl;
			client.Multiplayer.CreateJoinRoom("race"+ room, "RaceRoom", true,null,null,delegate(Connection con) {
				Debug.Log("joned to room");
				connection=con;
				connection.OnMessage += connection_OnMessage;
				refreshListParty();
				currentParty=party;
			},delegate(PlayerIOError errrow) {
				Debug.Log("don't connect to room: " +errrow);
			});

		},delegate(PlayerIOError errrow) {
			Debug.Log("don't connect to server: " +errrow);
		});
	}

	/// <summary>
	/// Returns false when more than maxNumPing pings went unanswered, so a caller can treat the
	/// connection as lost; outside PvP it returns true without sending.
	/// </summary>
	public static bool sendPing()
	{
		if(isPvP==true)
		{
		connection.Send("ping");
		numEmptyPing++;
			if(numEmptyPing>maxNumPing)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Acts only in PvP mode, so a second call does nothing until isPvP is set again.
	/// </summary>
	public static void Disconnect()
	{ 
	   if(isPvP==true)
		{
		status=Status.NONE;
     	isPvP=false;
		numEmptyPing=0;
	    connection.Disconnect();
		}
	}
	
	
	public static void sendStartRace(int party)
	{ 
	   if(isPvP==true)
	   {
	   	// Sends the party id with the bike and wheel choices read from PlayerPrefs; the opponent's
	   	// choices come back in startRaceToClient.
	   	connection.Send("startRaceW",party,PlayerPrefs.GetInt ("MotoNum"),PlayerPrefs.GetInt ("Wheel"));
		status=Status.ANSWER_READY;
		messages.Insert(0,Message.Create("startRaceToServer "+party));
	    }
	}
	public static void SendReady()
	{ 
	   if(isPvP==true)
	   {
	   status=Status.WAITING_OPPONENT2;
	   connection.Send("Ready");
	   messages.Insert(0,Message.Create("Ready "));
	   }
	}
	public static void Restart()
	{ 
	   if(isPvP==true)
		{
		// Snapping the target to the bike's current position and clearing the pending rotation
		// keeps UpdateTransform from easing toward stale data.
		aimPos=enemyBike.transform.position;
		deltaRotation=0f;
		status=Status.GAME;
		SendReady();
		}
	}
	
	public static void statusChooseTrack()
	{ 
	   if(isPvP==true)
		{
		status=Status.CHOOSE_TRACK;
		}
	}
	

	
	public static void SendCreateParty(string name)
	{
	   if(isPvP==true)
		{
			// An empty name reuses the stored NameRoom, which is how retries and RetConnect
			// recreate the same party; a new name marks this client as the party's creator.
			if(name==string.Empty){
			name=NameRoom;
			}else{
			isLeftOpponent=false;
		    NameRoom=name;
			}
		connection.Send ("Create",PlayerPrefs.GetInt ("Tournament"),PlayerPrefs.GetInt ("LevelInTournament"), PlayerPrefs.GetString ("LoadLevelName"),name);
		status=Status.WAITING_OPPONENT;
		}
	}

	public static void refreshListParty()
	{
		connection.Send ("GetListParty");

	}
	public static void connectToParty(Party party)
	{
		isLeftOpponent=false;
		NameRoom=party.namename;
		connection.Send ("Connect",party.id,party.tournamentPos,party.itemPos, party.trackName,party.namename);
	}
	
	
	public static void BackToCreateParty()
	{
		if(isPvP==true)
		{
		status=Status.CREATEPARTY;
		}
	}
	public static void leftGame () 
	{
		if(isPvP==true)
		{
			print ("leftGame");

			connection.Send("LeftGame");
			messages.Insert(0,Message.Create("LeftGameToServer"));
			Disconnect();
		}
	}
	
		public static List<Party> ListAvailableParty () 
		{
				return availableParty;
		}
	public static void SendSinc(GameObject gameObject)
	{
	if(active==true&&status==Status.GAME )
	{
		
		if(gameObject!=null)
		{
		Vector3 p=gameObject.transform.position;
		// Sends position, z rotation in radians, velocity and angular velocity in the order
		// connection_OnMessage reads them from SinToClient, plus a trailing 0.
		double rotation=gameObject.transform.rotation.ToEulerAngles().z;
		Vector2 v=gameObject.GetComponent<Rigidbody2D>().velocity;
		double angVel=gameObject.GetComponent<Rigidbody2D>().angularVelocity;
		connection.Send("SinToServer",(double)p.x,(double)p.y,rotation,v.x,v.y,angVel,0);
		}
		
		//send position of our bike
	}
	}
	
	public static void SendWin()
	{if(isPvP==true)
	{
		if(active==true&&status==Status.GAME )
		{
			connection.Send("Win");
		}
	}
	}
	
	public static void SendLoose()
	{
		if(isPvP==true)
		{
		if(active==true&&status==Status.GAME )
		{
		connection.Send("Loose");
		}
		}
	}
	public static void setEnemyBike(GameObject enemy)
	{
		aimPos=enemy.transform.position;
		deltaRotation=0f;
		enemyBike=enemy;
	}

	static void connection_OnMessage(object sender, Message mes)
	{
		if(isPvP==true)
		{
		messages.Insert(0,mes);
			
		// Any received message marks the connection as live.
		active=true;
		if(mes.Type.Equals("SinToClient"))
		{
			
		aimPos=new Vector3((float)mes.GetDouble(0),(float)mes.GetDouble(1),0);
		Vector2 enemyV=new Vector3((float)mes.GetDouble(3),(float)mes.GetDouble(4));
		float	av=(float)mes.GetDouble(5);
			
			
			// Extrapolates 0.27 s ahead to offset transit delay: with an x velocity of 10,
			// aimPos.x lands 2.7 units ahead of the reported position.
			float delay=0.27f;
			aimPos.x+=enemyV.x*delay;
			aimPos.y+=enemyV.y*delay;
			
			float enemyRotation= (float)mes.GetDouble(2);
			if(enemyBike!=null)
			{
		Vector3 oldEnemyPos=enemyBike.transform.position;
		 Vector3 bikeRotation=enemyBike.transform.rotation.ToEulerAngles();
			
		// Converts the radian difference to degrees and adds the rotation expected over the delay.
		// It then wraps the result into -180..180 so the bike turns the short way; for example,
		// 200 becomes -160.
		deltaRotation=((enemyRotation-bikeRotation.z)/3.14f*180f)+delay*av;
				if(deltaRotation<-180f)
				{
					deltaRotation+=360f;
				}
				else if(deltaRotation>180f)
				{
					deltaRotation-=360f;
				}
				
	   enemyBike.GetComponent<Rigidbody2D>().velocity=enemyV;
	   enemyBike.GetComponent<Rigidbody2D>().angularVelocity=av;
			}
			// Receiving the opponent's state while waiting starts the game on this client.
			if(status ==Status.WAITING_OPPONENT)
			{
				status=Status.GAME;
			}
		}
		else if(mes.Type.Equals("ping"))
		{
			numEmptyPing=0;
			// A ping answered with 0 while still waiting counts toward sending the party creation
			// again.
			if(mes.GetInt(0)==0)
			{
				if(status ==Status.WAITING_OPPONENT)
				{
					timerUnSinc++;
				    if(timerUnSinc>maxNumPing)
					{
						SendCreateParty(NameRoom);
						timerUnSinc=0;
						print ("race not create on server, next attempt");
					}
				}
			}
		}
		else if(mes.Type.Equals("YouLoose"))
		{
			status=Status.LOOSE;
		}
		else if(mes.Type.Equals("YouWin"))
		{
			status=Status.WIN;
		}
			else if(mes.Type.Equals("ReadyAll"))
		{
		status=Status.GAME;
		}
			else if(mes.Type.Equals("firstMess"))
		{
			sendStartRace(currentParty);
		}
			
			else if(mes.Type.Equals("startRaceToClient"))
		{
			enemyMotoNum=mes.GetInt(0);
			enemyWheelNum=mes.GetInt(1);
			setMoto=false;
		}
			else if(mes.Type.Equals("LeftOpponent"))
		{
			
				// Unpauses time, then rejoins waiting room 0 and recreates the same party to wait
				// for a new opponent.
				Time.timeScale=1;
				status=Status.WAITING_OPPONENT;
				roomNum=0;
				connection.Disconnect();
				RetConnect("Racer",false);

		}
			else if(mes.Type.Equals("CreateNewRoom"))
		{
			status=Status.WAITING_OPPONENT;
		}
			else if(mes.Type.Equals("ChoosesStart"))
		{
			print ("ChoosesStart");
			connection.Disconnect();
			ConnectToRace("Racer",mes.GetInt(0),mes.GetInt(1));
		}
			else if(mes.Type.Equals("ChangeRoom"))
		{
			print("chooseRoom");
			roomNum++;
			connection.Disconnect();
			Connect("Racer");
		}
			else if(mes.Type.Equals("ChangeRoomTo"))
		{
			print("chooseRoom");
			roomNum=mes.GetInt(0);
			connection.Disconnect();
			Connect("Racer");
		}
			else if(mes.Type.Equals("ListParty"))
		{
				print("refreshListParty");
				// Index 0 holds the count, followed by five fields per party; with a count of 2,
				// the second party occupies indices 6 to 10.
				int size=mes.GetInt(0);
			   // Replaces the list rather than clearing it, so a list returned earlier by
			   // ListAvailableParty keeps its previous entries.
			   availableParty=new List<Party>();
				for(uint i=0; i<size;i++)
				{
				Party p=new Party();
				p.id=mes.GetInt(i*5+1);
				p.tournamentPos=mes.GetInt(i*5+2);
				p.itemPos=mes.GetInt(i*5+3);
				p.trackName=mes.GetString(i*5+4);
				p.namename=mes.GetString(i*5+5);
				availableParty.Add(p);
				}
		}
			
	}
	}
	public static int enemyMotoNum;
	public static int enemyWheelNum;
	/// <summary>
	/// Outside GAME, the bike is put to sleep with its target pinned to where it stands, so it
	/// stays still. In GAME, each call moves it a tenth of the remaining distance and turns it a
	/// twentieth of the remaining rotation, so both converge step by step.
	/// </summary>
	public static void UpdateTransform(System.Collections.ArrayList list)
	{
		if(enemyBike!=null)
		{
			if(status !=Status.GAME)
			{
			aimPos=enemyBike.transform.position;
			enemyBike.GetComponent<Rigidbody2D>().Sleep();
			deltaRotation=0f;
			}
			else
			{
			enemyBike.GetComponent<Rigidbody2D>().WakeUp();
			}
		Vector3 delta=aimPos-enemyBike.transform.position;
		Vector3 newPos=enemyBike.transform.position+delta/10f;
		
		// Degrees to radians, used to place the wheel sample points.
		float angle=enemyBike.transform.rotation.eulerAngles.z/180f*3.14f;
		
		// Samples the ground under three points: the back wheel, 1.63 units behind the centre and
		// 1.2 below it; the front wheel, 1.75 ahead; and the centre itself. The bike is lifted by
		// the largest penetration so none of them sinks into the track.
		float x1=newPos.x-1.63f*Mathf.Cos(angle);
		float y1=newPos.y-1.63f*Mathf.Sin(angle)-1.2f;
		float deltaBackWheel=calculateDeltaY(x1,y1,list);
		float x2=newPos.x+1.75f*Mathf.Cos(angle);
		float y2=newPos.y+1.75f*Mathf.Sin(angle)-1.2f;
		float deltaFrontWheel=calculateDeltaY(x2,y2,list);
		float deltaYm=calculateDeltaY(newPos.x,newPos.y,list);
		float deltaY=Mathf.Max(new float[]{deltaBackWheel,deltaFrontWheel,deltaYm});
			newPos.y+=deltaY;
		enemyBike.transform.position=newPos;

		enemyBike.transform.Rotate(0,0,deltaRotation/20);
		// Spins the two wheel children in proportion to this call's horizontal movement.
		enemyBike.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).Rotate(0,0,delta.x*90);
		enemyBike.transform.GetChild(1).GetChild(0).GetChild(0).Rotate(0,0,delta.x*90);
		deltaRotation-=deltaRotation/20;
		}
	}
	
	
	/// <summary>
	/// Treats list as Vector2 ground points sorted by x and needs at least two of them. It finds
	/// the segment whose ends bracket x, interpolates the ground height there and returns how far y
	/// lies below it, or 0 when y is above. With points (0,0) and (10,5), x=4 and y=1 give calcY=2
	/// and return 1. If no segment contains x, the first segment is extended.
	/// </summary>
	public static float calculateDeltaY(float x,float y,System.Collections.ArrayList list){
		int a=0;
		for(int i=0;i<list.Count-1;i++)
		{
			if(((Vector2)list[i]).x<=x)
			{
				if(((Vector2)list[i+1]).x>x)
				{
					a=i;
					break;
				}
			}
		}
		float x1=((Vector2)list[a]  ).x;
		float x2=((Vector2)list[a+1]).x;
		float y1=((Vector2)list[a]  ).y;
		float y2=((Vector2)list[a+1]).y;
		float calcY=y1+(y2-y1)*(x-x1)/(x2-x1);
		
		if(y<calcY)
		{
			return calcY-y;
		}
		else
		{
			return 0;
		}
		
	}

	public static void ShowMess()
	{
		if(isPvP==true)
		{
			// Draws up to the 35 most recent messages as a debug overlay, newest at the top.
			for(int i=0;i<35&&i<messages.Count;i++)
			{GUI.Box(new Rect(1500,i*70,400,70),"<size=30>"+messages[i].Type+"</size>" );
			}
		}
	}
}
