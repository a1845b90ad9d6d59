/*
 * Every 60 seconds after Start, spawns a capsule near one of two fixed points picked at random. It
 * moves the capsule in two linear LeanTween legs: first to a spot near that point at its height,
 * then down to y −200, where the tween destroys it. The repeat is cancelled when the component is
 * disabled or destroyed.
 */
using UnityEngine;

public class CSSeaAnimalSpawner : MonoBehaviour {

	GameObject m_SeaAnimal;

	float Distance1 = 130;
	float Distance2 = 130;
	
	Vector3[] spawnPos = new Vector3[] {new Vector3(402f,-50f,180f), new Vector3(-229f,-50f,148f)};
	
	Vector3 _spawnCenter = new Vector3(90,0,100f);
	float _distance = 580f;

	public void Start () {
		StartSpawnSeaAnimal();
	}
	
	public Vector3 CenterPos
	{
		get {return _spawnCenter;}
		set{_spawnCenter = value;}
	}

	public float Distance
	{
		get {return _distance;}
		set{_distance = value;}
	}

	public void LoadSeaAnimalData()
	{
		// The sphere is created once and parked 1000 units up.
		if(m_SeaAnimal == null)
		{
			m_SeaAnimal = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			
			if(m_SeaAnimal != null)
			{
				m_SeaAnimal.transform.position = new Vector3(0,1000,0);
			}
		}
	}

	public void StartSpawnSeaAnimal()
	{
		InvokeRepeating("CreateSeaAnimalByTime", 0.0f, 60f);
	}
	
	public void OnDestroy() 
	{				
		if(IsInvoking("CreateSeaAnimalByTime"))
		{
			CancelInvoke("CreateSeaAnimalByTime");
		}
	}
	
	public void OnDisable() 
	{				
		if(IsInvoking("CreateSeaAnimalByTime"))
		{
			CancelInvoke("CreateSeaAnimalByTime");
		}
	}

	public void CreateSeaAnimalByTime()
	{
		CreateSeaAnimal();
	}
	
	public void CreateSeaAnimal()
	{
		// The int overload excludes the upper bound, so the index is 0 or 1, one for each spawnPos
		// entry.
		int RandomIndex = Random.Range(0,2);

		Vector2 StartSpread = Random.insideUnitCircle * 100;
		// Start is spread up to 100 units in x and z. Its height is a float between −80 and the
		// point's y minus 10: −80 to −60 for y −50.
		Vector3 Pos = new Vector3(spawnPos[RandomIndex].x + StartSpread.x,Random.Range(-80, spawnPos[RandomIndex].y - 10),spawnPos[RandomIndex].z + StartSpread.y); 

		Vector2 EndSpread = Random.insideUnitCircle * 100;
		Vector3 DestPos = new Vector3(spawnPos[RandomIndex].x  + EndSpread.x,-200,spawnPos[RandomIndex].z + EndSpread.y); 

		GameObject StartGO = GameObject.CreatePrimitive(PrimitiveType.Capsule);
		StartGO.name = "OKOKOKO";
		StartGO.transform.position = Pos;
		
		float RandomTime = Random.Range(10f,33f);

		// Whole-unit offsets of 0 to 29 in x and z, at the spawn point's own height.
		Vector3 iDestPos = new Vector3(spawnPos[RandomIndex].x + Random.Range(0, 30),spawnPos[RandomIndex].y,spawnPos[RandomIndex].z + Random.Range(0, 30));
		
		LeanTween.move(StartGO,iDestPos ,RandomTime).setEase(LeanTweenType.linear).setOnComplete(()=> 
		                                                                                             {
			                                                                // The second leg takes 28 to 33 seconds toward the
			                                                                // end point chosen at spawn time.
			                                                                RandomTime = Random.Range(28f,33f);
			                                                                TargetGOFinal(StartGO, DestPos, RandomTime);
		                                                                });
	}

	void TargetGOFinal (GameObject a_GO, Vector3 a_Dest, float a_Time)
	{		
		LeanTween.move(a_GO,a_Dest,a_Time).setEase(LeanTweenType.linear).setDestroyOnComplete(true);
	}
}
