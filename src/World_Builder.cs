/*
 * Builds levels at runtime from a text description rather than from level prefabs. Start parses
 * the "levels" resource into LevelContent records, grouped by difficulty into LevelPack objects,
 * one pack per difficultyTable entry. initLevels and createLevel both turn a chosen record into
 * objects by loading the prefab named on each line and placing, rotating and scaling it from that
 * line's fields. Each level sits under a levelTemplate instance stacked 25 units per stage.
 * createLevel spreads this work over frames and can be cancelled through resetLevel, and the
 * rocket field drives a reset that restarts the stack at a stage derived from the hero's
 * rocket_start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A parsed level: its name and its description split into lines. loadedOnce is set whenever the
/// lines are read, and LevelPack uses it to avoid repeats.
/// </summary>
public class LevelContent {
	private string name;
	private String[] content;
	private bool loadedOnce;


	public LevelContent(String name, string content) {
		this.name = name;
		this.content = content.Split ("\n" [0]);
		loadedOnce = false;
	}

	public string getLevelName() {
		return name;
	}

	public String[] loadLevelContent() {
		loadedOnce = true;
		return content;
	}

	public bool hadBeenLoadedOnce() {
		return loadedOnce;
	}
	
	public void resetLoaded() {
		loadedOnce = false;
	}
}

public class LevelMaker : MonoBehaviour { 
	private TextAsset toParse;
	private HeroBehaviour hero;
	private UnityEngine.Object checkpointObject;
	private int stage;
	public List<GameObject> generatedLevels;
	private List<LevelPack> levelRefs;
	private int difficultyLevel;
	private int diffTableCount; //Nombre de niveau dans le tableau
	private int[] difficultyTable;
	private bool activeCoroutine;
	private int LevelDiffLoaded;
	
	private CharacterSelector_2D_Crossy charaSource;
	private bool resetLevel;

	public int rocket;
	public GameObject rocket_animation;
	private int reset_with_rocket_score;
	private int next_stage_for_reset;
	private float outscaledRatio = .87f;
	
	public int value;


	public static LevelMaker Instance { get; private set; }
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
		hero = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
		generatedLevels = new List<GameObject> ();
		levelRefs = new List<LevelPack> ();
		difficultyTable = new int[9] {25, 50, 175, 325, 350, 575, 850, 875, 1025};
		diffTableCount = difficultyTable.Length;
		for (int i = 0; i < diffTableCount; i++) {
			levelRefs.Add(new LevelPack());
		}
		activeCoroutine = false;

		toParse = (TextAsset) Resources.Load("levels");
		// Brackets and quotes are removed and escaped carriage returns and line feeds become real
		// newlines. Each record then starts after the marker "{Active:true,Contenu:". Its
		// comma-separated fields are searched for "Nom" and "Difficulty", and the whole record
		// text becomes the level content. A record with no difficulty gets -1 and is skipped.
		string toProcess = toParse.text.Replace("[", string.Empty);
		toProcess = toProcess.Replace("\"", string.Empty);
		toProcess = toProcess.Replace("\\u000d\\u000a", "\n");
		toProcess = toProcess.Replace("\\u000d", "\n");
		toProcess = toProcess.Replace("\\u000a", "\n");
		string[] gestionCaractere = toProcess.Split (new[]{"{Active:true,Contenu:"}, StringSplitOptions.None);
		foreach (string value in gestionCaractere) {
			string[] allLevelData = value.Split(new[]{","}, StringSplitOptions.None);
			string name = getLevelName(allLevelData);
			int lvlDiff = getLevelDifficulty(allLevelData);
			if (lvlDiff > 0 && lvlDiff < 100) {
				levelRefs[lvlDiff - 1].AddLevel(name, value);
			}
		}
		resetLevel = false;
		checkpointObject = Resources.Load("Prefabs/CheckPoint");
		initLevels ();
	}

	void Update () {
		// rocket set to 1 from outside spawns the rocket animation once and moves to 2. After
		// resetAll sets 3, rocket returns to 0 with the first level built beyond the two that
		// initLevels places.
		if (rocket == 1){
			GameObject modif_rocket = Instantiate(rocket_animation);
			Set_Rocket_Mode gm = modif_rocket.transform.FindChild("Animation").GetComponent<Set_Rocket_Mode>();
			gm.doors.change_image(value);
			rocket = 2;
		}
		
		if(rocket == 3 && stage > next_stage_for_reset){
			rocket = 0;
		}
	
		if (!activeCoroutine && (stage - 1) * 25 <= hero.Heros_Score) {
			StartCoroutine ("createLevel");
			activeCoroutine = true;
		}
	}

	//------------------------------------------------------------------------------
	public void initLevels(){
		// After a rocket reset the stack restarts at that stage, so the first template lands at 25
		// * (stage + 1). Example: stage 9 places it at height 250.
		stage = reset_with_rocket_score;
		GameObject lvlTemplate, LevelInstac; string[] lvlContent;
		string world = hero.world;

		for (int i = 0; i < 2; i++) {
			lvlTemplate = (GameObject) Resources.Load("Prefabs/levelTemplate");
			lvlTemplate = Instantiate(lvlTemplate);
			lvlTemplate.transform.position = new Vector3 (0f,0f,0f);
			LevelContent tmpLvl;
			if (i == 0 && PlayerPrefs.GetInt ("coeurs") == 0) { // Assure que le joueur ne débute jamais par un piège
				tmpLvl = levelRefs[0].LoadLevelByName("StZ1");
			} else {
				tmpLvl = loadLevel(hero.Heros_Score);
			}

			LevelInstac = new GameObject();
			LevelInstac.name = tmpLvl.getLevelName();
			lvlContent = tmpLvl.loadLevelContent();
			foreach (string elem in lvlContent) {
				// Fields are semicolon-separated: 0 names a prefab under Prefabs, 4 and 5 give x
				// and y, 6 gives degrees applied negated around z, and 7 and 8 give scale factors.
				// Lines whose prefab does not load are skipped. Example: x field 10 on a prefab at
				// x 0 gives (0 + (10 - 6) / 2) * 0.87 = 1.74.
				string[] separe_slash_point = elem.Split(';');
				GameObject prefab_tmp = (GameObject) Resources.Load ("Prefabs/" + separe_slash_point[0]);
				if (prefab_tmp != null) {
					GameObject tmp = Instantiate(prefab_tmp);
					tmp.GetComponent<SpriteManager>().changeSprite(world);
					tmp.transform.parent = LevelInstac.transform;
					
					tmp.transform.position = new Vector3((tmp.transform.position.x + (float.Parse(separe_slash_point[4]) - 6) / 2f)*outscaledRatio, tmp.transform.position.y + float.Parse(separe_slash_point[5]), tmp.transform.position.z);
					tmp.transform.Rotate(new Vector3(tmp.transform.rotation.eulerAngles.x, tmp.transform.rotation.eulerAngles.y, -1 * Int32.Parse(separe_slash_point[6])));
					tmp.transform.localScale = new Vector3 (tmp.transform.localScale.x * 1 * float.Parse(separe_slash_point[7]), tmp.transform.localScale.y * 1 * float.Parse(separe_slash_point[8]), tmp.transform.localScale.z);
				}
			}
			LevelInstac.transform.parent = lvlTemplate.transform;
			lvlTemplate.transform.Translate (new Vector3 (0f, 25f * (stage + 1), 0f));
			if (i > 0) {
				setLevel(LevelInstac);
			}
			stage++;
			DontDestroyOnLoad (lvlTemplate);
			generatedLevels.Add(lvlTemplate);
		}
	}
	//------------------------------------------------------------------------------
	IEnumerator createLevel() {
		GameObject lvlTemplate;
		lvlTemplate = (GameObject) Resources.Load("Prefabs/levelTemplate");
		lvlTemplate = Instantiate(lvlTemplate);

		int score = hero.Heros_Score;
		lvlTemplate.transform.position = new Vector3 (0f,0f,0f);
		GameObject level_blueprint = new GameObject();
		LevelContent levelToLoad = loadLevel (score);
		
		level_blueprint.name = levelToLoad.getLevelName();
		String[] tmpContent = levelToLoad.loadLevelContent();
		level_blueprint.transform.parent = lvlTemplate.transform;

		string world = hero.world;

		foreach (string elem in tmpContent) {
			string[] separe_slash_point = elem.Split(';');
			GameObject prefab_tmp = (GameObject) Resources.Load ("Prefabs/" + separe_slash_point[0]);
			// resetAll sets resetLevel to stop a build that is in progress: the half-built level is
			// dropped, and the build is started by name so that StopCoroutine can stop it here.
			if (resetLevel) {
				resetLevel = false;
				activeCoroutine = false;
				Destroy (lvlTemplate);
				StopCoroutine ("createLevel");
				yield return 0;
			}
			else if (prefab_tmp != null) {
				GameObject tmp = Instantiate(prefab_tmp);
				tmp.GetComponent<SpriteManager>().changeSprite(world);
				tmp.transform.parent = level_blueprint.transform;

				tmp.transform.position = new Vector3((tmp.transform.position.x + (float.Parse(separe_slash_point[4]) - 6) / 2f)*outscaledRatio, tmp.transform.position.y + float.Parse(separe_slash_point[5]), tmp.transform.position.z);
				tmp.transform.Rotate(new Vector3(tmp.transform.rotation.eulerAngles.x, tmp.transform.rotation.eulerAngles.y, -1 * Int32.Parse(separe_slash_point[6])));
					tmp.transform.localScale = new Vector3 (tmp.transform.localScale.x * 1 * float.Parse(separe_slash_point[7]), tmp.transform.localScale.y * 1 * float.Parse(separe_slash_point[8]), tmp.transform.localScale.z);
			}
			// One object is placed per 0.03 s wait, so a long level spreads its build over many
			// frames.
			yield return new WaitForSeconds (.03f);
		}
		level_blueprint.transform.parent = lvlTemplate.transform;
		
		setLevel(level_blueprint);

		// The template reaches its final height only after the build, one stage above the previous
		// level.
		lvlTemplate.transform.position = new Vector3 (0f, (stage+1) * 25, 0f);
		DontDestroyOnLoad (lvlTemplate);
		generatedLevels.Add (lvlTemplate);

		// While rocket is not 0, old levels are kept instead of destroyed.
		if (stage > 2 && rocket == 0) {
			popLevel();
		}
		stage++;
		activeCoroutine = false;
		yield return 0;
	}

	private static string getLevelName(string[] allLevelData) {
		foreach (string elem in allLevelData) {
			string[] toCompare = elem.Split (":"[0]);
			if (toCompare [0] == "Nom") {
				return toCompare[1];
			}
		}
		return string.Empty;
	}

	private static int getLevelDifficulty(string[] allLevelData) {
		foreach (string elem in allLevelData) {
			string[] toCompare = elem.Split (":"[0]);
			if (toCompare [0] == "Difficulty") {
				return Int32.Parse(toCompare[1]);
			}
		}
		return -1;
	}
	
	private LevelContent loadLevel(int score) {
		// Manage difficulty increase
		while (difficultyLevel < diffTableCount && score > difficultyTable[difficultyLevel]) {
			difficultyLevel ++;
		}
		
		LevelContent ret;
		if (difficultyLevel == diffTableCount) {//Tableau finis
			int newLevel;
			newLevel = UnityEngine.Random.Range(diffTableCount - 3, diffTableCount - 1);
			if (newLevel == diffTableCount - 2 && UnityEngine.Random.Range(0f, 100f) > 33f) {
				newLevel += (UnityEngine.Random.Range(0, 100) > 50) ? 1 : -1;
			}
			ret = levelRefs[newLevel].LoadRandLevel();
		} else {	// Séléction dans le tableau
			ret = levelRefs [difficultyLevel].LoadRandLevel();
		}
		return ret;
	}

	private void setLevel(GameObject level) {
		GameObject tmpCheckpoint = (GameObject)Instantiate (checkpointObject);
		tmpCheckpoint.GetComponent<SpriteManager>().changeSprite(hero.world);		
		tmpCheckpoint.transform.parent = level.transform;
		// The checkpoint sits 25 units below the level's origin, in the level's local space.
		tmpCheckpoint.transform.localPosition = new Vector3(0f, -25f, 0f);
		}
	
	private HeroBehaviour ResetHero(){
		return GameObject.FindGameObjectWithTag("Player").GetComponent<HeroBehaviour>();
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
		if(rocket == 0 || rocket == 3){
			difficultyLevel = 0;
			reset_with_rocket_score = 0;
		}
		else{
			// A reset while rocket is 1 or 2 restarts one stage below rocket_start / 25, using
			// integer division, and enters state 3. Example: 260 / 25 - 1 = 9. Otherwise the stage
			// and difficulty return to 0.
			reset_with_rocket_score = ((hero.rocket_start/25) - 1) ;
			next_stage_for_reset = reset_with_rocket_score + 2; 
			stage = reset_with_rocket_score;
			rocket = 3;		
		}
		if (activeCoroutine) { // Problème de bug quand on passe la fusée sur la côté et qu'on en sort.
			resetLevel = true; // En gros, si une coroutine est active (RAM) active le déclencheur pour l'arrêter.
		}
		cleanLevel ();
		hero = ResetHero ();
		initLevels ();
	}

	public void resetCharaSource(CharacterSelector_2D_Crossy obj) {
		charaSource = obj;
	}
}
	
/// <summary>
/// Levels of one difficulty handed out at random without repeats; loadedCount counts picks in the
/// current cycle and starts a new cycle when it reaches the pack size.
/// </summary>
public class LevelPack {
	private List<LevelContent> levels;
	private int loadedCount;

	public LevelPack() {
		levels = new List<LevelContent>();
		loadedCount = 0;
	}

	public void AddLevel(string name, string content) {
		levels.Add(new LevelContent(name, content));
	}

	public LevelContent LoadRandLevel() {
		// The drawn index probes forward, wrapping to 0, past levels whose content has been read.
		// Once every level has been picked, all flags are cleared and the drawn index is used
		// directly. loadLevelContent sets the flag, not this method, so a pick whose content is
		// never read stays eligible.
		int randomIndex = UnityEngine.Random.Range(0, levels.Count);

		if (loadedCount == levels.Count) {
			loadedCount = 0;
			for (int i = 0; i < levels.Count; i++) {
				levels[i].resetLoaded();
			}
		}
		else {
			while(levels[randomIndex].hadBeenLoadedOnce()) {
				randomIndex++;
				if (randomIndex >= levels.Count) //Loop all again if needed
					randomIndex = 0;
			}
		}
		loadedCount ++;
		return levels [randomIndex];
	}

	public LevelContent LoadLevelByName(string name) {
		foreach (LevelContent value in levels) {
			if (value.getLevelName() == name) {
				// Counted as a pick, or the no-repeat cycle never resets once the rest are used.
				if (!value.hadBeenLoadedOnce()) loadedCount++;
				return value;
			}
		}
		return null;
	}
}
