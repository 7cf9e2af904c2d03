/*
 * Builds an endless vertical stack of level prefabs, each 25 units tall, and extends it as the
 * hero's score rises. At Start, loadLevelRefs files each path from the "levelpath" text resource
 * into a LevelBundled by its "DifficultyN" folder number, and initLevels places the first two
 * levels. Each frame, Update starts createLevel when the score reaches the newest placed level,
 * and it preloads one bundle at a time asynchronously. loadLevel maps the score to a bundle
 * through difficultyTable, and the bundle returns a level not yet used in its current cycle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Holds the level prefabs of one difficulty and hands them out at random without repeats until all
/// have been used. nbLvl mirrors levels.Count and nbLoaded counts loads made through LoadLevel or
/// LoadLevelAsync. fullyLoaded stops both of those from loading once every prefab is in.
/// </summary>
public class LevelBundled {
	private List<LevelSelection> levels;
	public int difficulty;
	private int usedCount;
	private int nbLvl;
	private int nbLoaded;
	private bool fullyLoaded;

	public LevelBundled() {
		usedCount = 0;
		nbLvl = 0;
		nbLoaded = 0;
		levels = new List<LevelSelection>();
		fullyLoaded = false;
	}

	public void AddLevelPathToList(string path) {
		LevelSelection toAdd = new LevelSelection ();
		nbLvl++;
		toAdd.SetLevelPath (path);
		levels.Add (toAdd);
	}

	public void LoadLevel(string path) {
		int i = 0;
		if (!fullyLoaded) {
			// Linear search by exact path, since GetLevelName returns the stored path; i stops at
			// the match or at nbLvl.
			for (; i < nbLvl && String.Compare (path, levels [i].GetLevelName ()) != 0; i++);
			if (i >= nbLvl) {
				Debug.Log ("Problem occured at LevelBundled.LoadLevel: path given hasn't been found");
			} else {
				if (!levels [i].isInitialized ()) {
					GameObject levelToLoad = Resources.Load (path) as GameObject;
					levels [i].SetLevelObject (levelToLoad);
					nbLoaded++;
					checkLoadState ();
				}
			}
		}
	}

	public void LoadLevelBatch() {
		for (int i = 0; i < nbLvl; i++) {
			if (!levels [i].isInitialized ()) {
				levels [i].SetLevelObject(Resources.Load (levels [i].GetLevelName ()) as GameObject);
			}
		}
	}

	IEnumerator LoadLevelAsync(LevelSelection levelToLoad) {
		if (!fullyLoaded) {
			if (!levelToLoad.isInitialized ()) {
				ResourceRequest request = Resources.LoadAsync (levelToLoad.GetLevelName ());
				// Wait until the asynchronous loading is complete.
				while (!request.isDone) {
					yield return new WaitForSeconds (0.5f);
				}
				// Get the loaded asset
				levelToLoad.SetLevelObject (request.asset as GameObject);
				nbLoaded++;
				checkLoadState ();
			}
		}
		yield return null;
	}

	public IEnumerator LoadLevelBatchAsync() {
		for (int i = 0; i < nbLvl; i++)
			yield return LoadLevelAsync (levels [i]);
		yield return null;
	}

	private void checkLoadState() {
		if (nbLoaded == nbLvl) {
			fullyLoaded = true;
		}
	}

	public GameObject makeLevel(){
		// Draws a random start index, then probes forward, wrapping to 0, to the first unused
		// level. Example: with 3 levels, 0 and 1 used and a draw of 1, the probe lands on 2. When
		// every level is used, the flags are cleared and the drawn index is taken as is, so
		// usedCount restarts at 1.
		int randomIndex = UnityEngine.Random.Range(0, nbLvl);

		if (usedCount == nbLvl) {
			resetLvlList();
		}
		else {
			while(levels[randomIndex].used) {
				randomIndex++;
				if (randomIndex == nbLvl) //Loop all again if needed
					randomIndex = 0;
			}
		}
		// Load if not loaded yet
		if (!levels[randomIndex].isInitialized())
			levels[randomIndex].SetLevelObject(Resources.Load(levels[randomIndex].GetLevelName()) as GameObject);
		levels [randomIndex].used = true;
		usedCount++;
		return levels [randomIndex].GetLevelToInstantiate ();
	}

	public GameObject getPreciseLevel(String name) {
		int i = 0;
		bool noName = true;
		for(;i < nbLvl && noName; i++) {
			// Matches on substring, so the first path that contains name wins. A match that was
			// never loaded yields a null prefab.
			if (levels[i].GetLevelName().Contains(name)) {
				return levels[i].GetLevelToInstantiate();
			}
		}
		return null;
	}

	private void resetLvlList() {
		for (int i = 0; i < nbLvl; i++)
			levels [i].used = false;
		usedCount = 0;
	}
}

/// <summary>
/// One level entry: its resource path, the prefab once set, and a used flag that LevelBundled
/// manages. initialized turns true on SetLevelObject even when the load gave null.
/// </summary>
public class LevelSelection {
	public bool used;
	private string path;
	private bool initialized;
	private GameObject lvl;

	public LevelSelection() {
		used = false;
		initialized = false;
	}

	public void SetLevelPath(string val) {
		this.path = val;
	}

	public void SetLevelObject(GameObject obj) {
		this.initialized = true;
		this.lvl = obj;
	}

	public bool isInitialized() {
		return this.initialized;
	}

	public string GetLevelName() {
		return this.path;
	}

	public GameObject GetLevelToInstantiate() {
		return this.lvl;
	}

}

public class PrefabGenerator : MonoBehaviour {
	private UnityEngine.Object checkpointObject;
	private int stage;
	public List<GameObject> generatedLevels;
	private HeroBehaviour HeroRef;
	
	private List<LevelBundled> levelRefs;
	private int difficultyLevel;
	private int diffTableCount; //Nombre de niveau dans le tableau
	private int[] difficultyTable;

	private bool activeCoroutine;
	private String[] difficultyDir;
	private bool activeLoadingCoroutine;
	private int LevelDiffLoaded;

	public static PrefabGenerator Instance { get; private set; }
	// Awake is called when the script instance is being loaded.
	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy (this.gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		difficultyTable = new int[9] {25, 50, 175, 325, 350, 575, 850, 875, 1025};

		diffTableCount = difficultyTable.Length;
		activeCoroutine = false;
		difficultyLevel = 0;
		HeroRef = ResetHero ();
		checkpointObject = Resources.Load("Prefabs/CheckPoint");
		levelRefs = new List<LevelBundled> ();
		generatedLevels = new List<GameObject> ();
		loadLevelRefs ();
		LoadFirstLevels (1);
		initLevels ();

	}

	private HeroBehaviour ResetHero(){
		return GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
	}

	IEnumerator loadLevelBundleAsync(int bundleNum) {
		yield return levelRefs [bundleNum].LoadLevelBatchAsync ();
		LevelDiffLoaded++;
		activeLoadingCoroutine = false;
		yield return null;
	}

	// Update is called once per frame
	void Update () {
		// Stage counts the placed levels, each 25 units high. A build starts once the score
		// reaches the newest level's height. Example: with stage 3 it fires at score 50.
		// activeCoroutine allows only one build at a time.
		if (!activeCoroutine && (stage - 1) * 25 <= HeroRef.GetComponent<HeroBehaviour>().Heros_Score) {
			StartCoroutine (createLevel());
			activeCoroutine = true;
		}
		if (LevelDiffLoaded <= diffTableCount && !activeLoadingCoroutine) { // Load level async
			// LevelDiffLoaded starts at 1 and rises as each bundle finishes. Bundles 1 to 8 load
			// in order, then bundle 0 loads when the counter equals diffTableCount, and loading
			// stops once it passes that value.
			StartCoroutine(loadLevelBundleAsync(LevelDiffLoaded < diffTableCount ? LevelDiffLoaded : 0));
			activeLoadingCoroutine = true;
		}
	}

	IEnumerator createLevel() {
		int score = HeroRef.Heros_Score;

		yield return new WaitForSeconds (0.5f);
		
		GameObject tmp = loadLevel(score);

		yield return new WaitForSeconds (0.5f);
		
		tmp = Instantiate(tmp); // Load Level
		yield return tmp;
		setLevel(tmp);
		
		yield return new WaitForSeconds (0.5f);
		generatedLevels.Add (tmp);
		// From the fourth level on, the oldest level is destroyed as each new one is added, so
		// three stay alive.
		if (stage > 2) {
			popLevel();
		}
		stage++;
		activeCoroutine = false;
		yield return new WaitForSeconds (0.1f);

	}

	void loadLevelRefs() {

		TextAsset level_path_array = Resources.Load ("levelpath") as TextAsset;
		// Each line is a resource path. For example, "Prefabs/Levels/Difficulty3/Name" splits into
		// four parts, and the 3 taken from the third part files it in levelRefs[2]. The while loop
		// appends bundles until one exists for that number, so indices line up even when numbers
		// are skipped.
		String[] allLevels = level_path_array.text.Split("\n"[0]);
		LevelBundled tmpBundle;
		int counter = 0;
		foreach (string line in allLevels) {
			String[] pathCut = line.Split('/');
			if (pathCut.Length > 3 && pathCut[2].Contains("Difficulty")) {
				int diffNbr = Int32.Parse(pathCut[2].Replace("Difficulty", string.Empty));
				if (diffNbr < 100) {
					while (diffNbr > counter) {
						counter++;
						tmpBundle = new LevelBundled();
						levelRefs.Add(tmpBundle);
					}
					levelRefs[diffNbr - 1].AddLevelPathToList(line);
				}
			}
		}
	}

	void LoadFirstLevels(int diff) {
		LevelDiffLoaded = diff;
	}

	public void initLevels(){

		stage = 0;

		GameObject tmpCheckpoint, tmpInsta;
		int decalage = 0;
		// When the saved value is 0, the fixed StZ1 prefab fills the first slot and decalage
		// leaves one loop iteration.
		if (PlayerPrefs.GetInt ("coeurs") == 0) { // Assure que le joueur ne débute jamais par un piège
			decalage++;
			tmpInsta = (GameObject)Resources.Load ("Prefabs/Levels/Difficulty1/StZ1");
			tmpInsta = Instantiate(tmpInsta);
			tmpInsta.transform.position = new Vector3 (0, stage * 25, 0);
			stage++;
			DontDestroyOnLoad (tmpInsta);
			generatedLevels.Add(tmpInsta);
		}
		for (int i = decalage; i < 2; i++) {
			//Load level
			tmpInsta = loadLevel(HeroRef.Heros_Score);
			tmpInsta = Instantiate(tmpInsta); // Load Level
			tmpInsta.transform.position = new Vector3 (0, stage*25, 0);
			if (i > 0) {
				tmpCheckpoint = (GameObject)Instantiate (checkpointObject);
				tmpCheckpoint.transform.position = new Vector3 (0, stage*25, 0);
				tmpCheckpoint.transform.parent = tmpInsta.transform;
			}
			stage++;
			DontDestroyOnLoad (tmpInsta);
			generatedLevels.Add (tmpInsta);
		}
	}
	
	void setLevel(GameObject level) {
		level.transform.position = new Vector3 (0, stage*25, 0);
		GameObject tmpCheckpoint = (GameObject)Instantiate (checkpointObject);
		tmpCheckpoint.transform.position = new Vector3 (0, stage*25, 0);
		tmpCheckpoint.transform.parent = level.transform;
	}
	
	private GameObject loadLevel(int score) {
			// Manage difficulty increase
		if (difficultyLevel < diffTableCount && score > difficultyTable[difficultyLevel]) {
			difficultyLevel ++;
		}

		if (difficultyLevel == diffTableCount) {//Tableau finis
			int newLevel;
			// Past the table, Random.Range with int bounds excludes the upper one and gives bundle
			// 6 or 7. A 7 moves to 6 or 8 about two thirds of the time, so the last three bundles
			// are mixed.
			newLevel = UnityEngine.Random.Range(diffTableCount - 3, diffTableCount - 1);
			if (newLevel == diffTableCount - 2 && UnityEngine.Random.Range(0f, 100f) > 33f) {
				newLevel += (UnityEngine.Random.Range(0, 100) > 50) ? 1 : -1;
			}
			return levelRefs[newLevel].makeLevel();
		} else {	// Séléction dans le tableau
			return levelRefs [difficultyLevel].makeLevel();
		}
	}

	public void cleanLevel() {
		while (generatedLevels.Count > 0) {
			popLevel();
		}
	}

	private void popLevel() {
		Destroy (generatedLevels [0]);
		generatedLevels.RemoveAt (0);
	}

	public void resetAll() {
		cleanLevel ();
		HeroRef = ResetHero ();
		difficultyLevel = 0;
		initLevels ();
	}
}
