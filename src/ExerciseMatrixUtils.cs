/*
 * Generates the questions for a grid exercise and keeps the round's timer, per-question times and
 * scores. ConfigureExercise must run first. It records the chosen families and bans, sums a
 * minimum-appearance threshold, then builds the banned geometry list and, from the geometries
 * left, the banned characteristic list. CalculateNewExercise draws characteristic ids under that
 * threshold and walks a shuffled geometry list to collect matching and non-matching geometries. It
 * then passes the question and the grid, with a match flag per cell, to the two GUI scripts set by
 * SetGUI. CheckTime counts down and calls ExerciseMatrixActivity on time-out, while SaveTime and
 * SaveScore fill slot exerciseNumber-1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ExerciseMatrixUtils {
	// Singleton
	protected static ExerciseMatrixUtils _instance = null;
	/// <summary>
	/// Created lazily on the first call and then shared by every caller, so configuration and round
	/// state persist between screens.
	/// </summary>
	public static ExerciseMatrixUtils getInstance() {
		if (_instance == null) {
			_instance = new ExerciseMatrixUtils();
		}
		
		return _instance;
	}

	// Constants
	private const int attemptsLimit = 20; // Maximum attemps using the same set of geometries before changing it
	private const int numberOfAttemptsCharacteristic = 200; // Maximum attemps looking for a characteristic before forcing one
	private const int numberCorrectsMin = 1; // Minimum number of geometries meeting the characteristics
	private const int numberCorrectsMax = 6; // Maximum number of geometries meeting the characteristics
	/// <summary>
	/// Used only to size the grid: this count minus the banned geometries, capped at 9.
	/// </summary>
	private const int selectableGeometries = 52;
	/// <summary>
	/// Exclusive upper bound of UnityEngine.Random.Range(int, int), so the drawn ids run from char1
	/// to char46.
	/// </summary>
	private const int selectableCharacteristics = 47;

	// Member Enums
	public enum Family { REGULAR_POLYHEDRON = 0, PYRAMID, REVOLUTION, PRISM, MAX_FAMILYTYPES };
	public enum Options { OBLIQUE = 0, IRREGULAR_BASE, MAX_OPTIONS };
	/// <summary>
	/// ConfigureExercise sums these weights into currentThreshold. Members may share values, so
	/// PYRAMID and REVOLUTION each add 2.
	/// </summary>
	public enum Threshold { REGULAR_POLYHEDRON = 0, PYRAMID = 2, REVOLUTION = 2, PRISM = 1, OBLIQUE = 1, IRREGULAR_BASE = 1, GENERAL = 18 };

	// Member Variables
	private int numberChars = 4;
	public int exerciseNumber = 0;
	
	/// <summary>
	/// Indexed by Family. ConfigureExercise rebuilds it and CalculateBannedGeometries reads it.
	/// </summary>
	private bool[] selectableFamilies = new bool[(int)Family.MAX_FAMILYTYPES];
	
	private MatrixQuestionBoxScript scriptQuestionBox;
	private MatrixMatrixBoxScript scriptMatrixBox;

	/// <summary>
	/// The default is replaced by the sum computed in ConfigureExercise.
	/// CalculateNewSetCharacteristics may lower it for one question.
	/// </summary>
	private int currentThreshold = 20; // Minimum number of appearance for a characteristic
	private bool banOblique;
	private bool banIrregularBase;
    private List<string> bannedCharacteristics; // List of banned characteristics
    private List<string> bannedGeometries; // List of banned geometries
    private List<string> shuffledGeometries; // Shuffled geometries
	/// <summary>
	/// Starts stopped, so CheckTime does nothing until ResetTimer runs.
	/// </summary>
	private bool stopTime = true;
	private float remainingTime;
	public int totalExercises = 10;
	private float timeFromBegin = 0;
	/// <summary>
	/// Sized by ConfigureExercise. SaveTime and SaveScore write slot exerciseNumber-1, so they need
	/// exerciseNumber to be at least 1.
	/// </summary>
	private int[] timeExercises;
	private int[] scoreExercises;
	private int[] wrongExercises;

	public int timeMax;

	public void SetGUI (MatrixQuestionBoxScript scriptQ, MatrixMatrixBoxScript scriptM)
	{
		scriptQuestionBox = scriptQ;
		scriptMatrixBox = scriptM;
	}

	public void ConfigureExercise(List<Family> families, Threshold threshold, bool banObliqueParam, bool banIrregularBaseParam, int numberOfCharacteristics = 4, int numberOfExercises = 10, int timeParam = 40) {
		this.numberChars = numberOfCharacteristics;
		totalExercises = numberOfExercises;
		timeMax = timeParam;
		// New arrays for each configuration, so the times and scores of an earlier round are
		// discarded.
		this.timeExercises = new int[numberOfExercises];
		this.scoreExercises = new int[numberOfExercises];
		// The bonus windows grow with the question size: four characteristics give 20 and 10 + 68
		// = 78.
		Point.bonus_time_init = numberOfCharacteristics * 5;
		Point.bonus_time_finish = 10 + numberOfCharacteristics * 17;
		this.exerciseNumber = 0;
		this.selectableFamilies[(int)Family.REGULAR_POLYHEDRON] = false;
		this.selectableFamilies[(int)Family.PYRAMID] = false;
		this.selectableFamilies[(int)Family.REVOLUTION] = false;
		this.selectableFamilies[(int)Family.PRISM] = false;

		// Example: PYRAMID and PRISM with both options allowed gives 2 + 1 + 1 + 1 = 5, so a
		// characteristic must appear on at least five allowed geometries.
		currentThreshold = 0;

		if (families.Contains(Family.REGULAR_POLYHEDRON)) {
			currentThreshold = currentThreshold + (int)Threshold.REGULAR_POLYHEDRON;
			selectableFamilies[(int)Family.REGULAR_POLYHEDRON] = true;
		}
		if (families.Contains(Family.PYRAMID)) {
			currentThreshold = currentThreshold + (int)Threshold.PYRAMID;
			selectableFamilies[(int)Family.PYRAMID] = true;
		}
		if (families.Contains(Family.REVOLUTION)) {
			currentThreshold = currentThreshold + (int)Threshold.REVOLUTION;
			selectableFamilies[(int)Family.REVOLUTION] = true;
		}
		if (families.Contains(Family.PRISM)) {
			currentThreshold = currentThreshold + (int)Threshold.PRISM;
			selectableFamilies[(int)Family.PRISM] = true;
		}
        this.banOblique = banObliqueParam;
		this.banIrregularBase = banIrregularBaseParam;
		if (!banOblique) {
			currentThreshold = currentThreshold + (int)Threshold.OBLIQUE;
		}
		if (!banIrregularBase) {
			currentThreshold = currentThreshold + (int)Threshold.IRREGULAR_BASE;
		}
		// Order matters: characteristics are counted only over geometries that are not banned, so
		// the geometry list must be rebuilt first.
		this.CalculateBannedGeometries();
		this.CalculateBannedCharacteristics();
	}
	
	/// <summary>
	/// A negative score or question number leaves that label unchanged; the time label is always
	/// written.
	/// </summary>
	public void SetTopLabels(int newTime, int newScore = -1, int newNumberQuestion = -1) {
		ExerciseMatrixActivity.instance.exerciseMatrixGUI.SetTime(newTime);
		if (newScore >= 0) {
			ExerciseMatrixActivity.instance.exerciseMatrixGUI.SetScore(newScore);
		}
		if (newNumberQuestion >= 0) {
			ExerciseMatrixActivity.instance.exerciseMatrixGUI.SetNumberOfQuestion(newNumberQuestion, totalExercises);
		}
	}

	public void CheckTime() {
		if (stopTime == false) {
			// Subtracts the frame's elapsed time while running. Setting stopTime on time-out makes
			// ProcessTimeOver fire once, until ResetTimer runs again.
			remainingTime -= Time.deltaTime;
			SetTopLabels((int)(remainingTime),-1,-1);
			if (remainingTime < 0.0f) {
				ExerciseMatrixActivity.instance.ProcessTimeOver();
				stopTime = true;
			}
		}

	}

	public void ResetTimer() {
		// Starts one second above timeMax so the truncated label reads timeMax during the first
		// second, for example 40.98 shows 40.
		remainingTime = timeMax+1;
		stopTime = false;
	}
	public void StopTimer() {
		stopTime = true;
	}

	public int GetRemainingTime() {
		return (int)remainingTime;
	}
	
	public void SaveTime() {
		// Elapsed whole seconds for this question: with timeMax 40 and 30.7 left, (int)30.7 is 30
		// and the saved time is 41 - 30 = 11.
		this.timeExercises[this.exerciseNumber-1] = this.timeMax +1 - (int)this.remainingTime;
	}
	
	public void SaveScore() {
		// Reads the time that SaveTime stored in the same slot, so SaveTime must run first.
		this.scoreExercises[this.exerciseNumber-1] = Point.getPoints(this.timeExercises[this.exerciseNumber-1]);
	}
	
	public int GetTotalTime() {
		int total = 0;
		// Slots for questions not yet answered are still 0 and add nothing.
		foreach (int current in this.timeExercises) {
			total += current;
		}
		return total;
	}
	
	public int GetTotalScore() {
		int total = 0;
		foreach (int current in this.scoreExercises) {
			total += current;
		}
		return total;
	}

	public void CalculateNewExercise() {

		// Set the geometries to be selected and the corrects
		string[] question = new string[numberChars];
		List<string> options = new List<string>();
		List<string> preCorrectsGeos = new List<string>();
		List<string> preFailsGeos = new List<string>();
		// One flag per grid cell; cells beyond the filled count stay false.
		bool[] selectables = new bool[9];

		int attemptsLimitCount = 0;
		bool ready = false;

		int currentCorrects=0;
		// Grid size is the number of allowed geometries capped at nine, for example 52 with 46
		// banned gives 6 cells.
		int selectableGeos = selectableGeometries - this.bannedGeometries.Count;
		selectableGeos = (selectableGeos > 9) ? 9 : selectableGeos;

		do {
			// Each attempt draws a new question and a new shuffle. When attemptsLimit runs out,
			// the last attempt's question and lists are used as they stand.
			attemptsLimitCount++;
			// Firstly, randomly pick n possible questions ensuring that the threshold system is respected
			question = CalculateNewSetCharacteristics(numberChars, this.bannedCharacteristics, GeometryData.characteristicGroups);

			// Randomize the geometries dictionary
			this.ShuffleGeometries();
			
			// Secondly, select the geometries that meets the characteristics in the question
			preCorrectsGeos = new List<string>();
			preFailsGeos = new List<string>();
			
			// Iterate over the geometries while there are corrects/fails to fill the array
			foreach (string geoid in shuffledGeometries) {
				// The shuffled list also holds banned geometries, so both branches filter them
				// out.
				if (this.CompareCharacteristics(question, GeometryData.geometries[geoid].Characteristics as List<Characteristic>)) {
					// At most six matches are kept; further matches are skipped, not counted as
					// fails.
					if (preCorrectsGeos.Count < numberCorrectsMax && (bannedGeometries.Contains(geoid) == false)) {
						preCorrectsGeos.Add(geoid);
					}
				} else {
					if (bannedGeometries.Contains(geoid) == false) {
						preFailsGeos.Add(geoid);
					}
				}
				
				currentCorrects = preCorrectsGeos.Count;
				int currentFails = preFailsGeos.Count;
				
				
				// Ideally we need n corrects and m fails, with n+m = selectableGeos
				if (currentCorrects > 0 && currentCorrects + currentFails > selectableGeos - 1)
				{
					// Reached once there is at least one match and the matches plus non-matches
					// fill the grid. For example, with 9 cells and 3 matches the walk stops at the
					// sixth non-match.
					ready = true;
					break;
				}
			}
		} while (ready == false && attemptsLimitCount < attemptsLimit);
		
		// Matches go first so that trimming the fails never drops one; the shuffle below mixes the
		// positions.
		options = new List<string>(preCorrectsGeos);
		// When the attempts ran out, there may be fewer fails than cells left: the grid is smaller.
		int numberFailsToAdd = Math.Min(selectableGeos - options.Count, preFailsGeos.Count);
		
		for (int i = 0; i < numberFailsToAdd; i++) {
			options.Add(preFailsGeos[i]);
		}
		
		List<string> geoQ = ShuffleGeometries(options);

		for (int i = 0; i < geoQ.Count; i++) {
			// The match flag is recomputed for each shuffled cell, because shuffling loses the
			// split between matches and fails.
			selectables[i] = CompareCharacteristics(question,GeometryData.geometries[geoQ[i]].Characteristics as List<Characteristic>);
		}

		scriptQuestionBox.setQuestionBox(question);
		scriptMatrixBox.SetMatrixItems(geoQ, selectables);

	}
	
	public bool IsRoundFinished(){
		return (this.exerciseNumber >= this.totalExercises);
	}


	/// <summary>
	/// Gathers the geometry's characteristic ids and passes the test to ListUtils.IsContained, with
	/// the question ids as the first argument.
	/// </summary>
	private bool CompareCharacteristics (string[] weHave, List<Characteristic> compareTo) {
		List<string> idList = new List<string>();
		foreach (Characteristic current in compareTo) {
			idList.Add(current.id);
		}
		return ListUtils.getInstance().IsContained(weHave, idList);
	}
	
	/// <summary>
	/// Picks ids one at a time and rejects any id that is banned, already picked, or in a group
	/// already used. Every ten rejections it lowers the threshold to widen the pool, and after 200
	/// it gives up on the checks.
	/// </summary>
	private string[] CalculateNewSetCharacteristics(int number, List<string> exceptions = null, Dictionary<string, List<string>> groups = null) {
		// Generate a random string of chars
		string[] result = new string[number];
		List<string> thresholdExceptions;
		// Works on a copy, so adding picked ids never changes the shared banned list.
		if (this.bannedCharacteristics != null) {
			thresholdExceptions = new List<string>(this.bannedCharacteristics);
		} else {
			thresholdExceptions = new List<string>();
		}
		// Holds the groups of every id picked so far; a candidate that shares any of them is
		// rejected, so at most one id per group is used.
		List<string> familiesAccomplished = new List<string>();
		int configuredThreshold = this.currentThreshold;
		for (int i = 0; i < number; i++) {
			string newChar = "char" + UnityEngine.Random.Range(1, selectableCharacteristics);
			int attempts = 0;
			while ((thresholdExceptions.Contains(newChar)) ||
				   (groups.ContainsKey(newChar) && (groups[newChar].Intersect(familiesAccomplished)).Count() > 0)) {
				newChar = "char" + UnityEngine.Random.Range(1, selectableCharacteristics);
				attempts++;
				// After 200 rejected draws, char43 is taken without the ban and group checks.
				if (attempts >= numberOfAttemptsCharacteristic) {
					Debug.Log("Couldn't find a proper characteristic, so we force char43");
					newChar = "char43";
					break;
				}
				// Relax the thresholds to ensure that a characteristic is found
				if (attempts % 10 == 0) {
					// The postfix decrement compares the old value: 5 becomes 4, 1 becomes 0, and
					// 0 is set back to 1.
					if (this.currentThreshold-- < 1) {
						this.currentThreshold = 1;
					}
					this.CalculateBannedCharacteristics();
					// The rebuilt list has lost the ids already chosen, so the first i entries of
					// result are added back to keep them from being drawn again.
					thresholdExceptions = new List<string>(this.bannedCharacteristics);
					thresholdExceptions.AddRange(result.Take(i));
				}
			}
			result[i] = newChar;
			thresholdExceptions.Add(newChar);
			if (groups.ContainsKey(newChar)) {
				familiesAccomplished.AddRange(groups[newChar]);
			}
		}
		// The relaxing holds for this question only.
		if (this.currentThreshold != configuredThreshold) {
			// The banned list is rebuilt as well, so the next question starts from the configured
			// bans.
			this.currentThreshold = configuredThreshold;
			this.CalculateBannedCharacteristics();
		}
		return result;
	}

	// Shuffle the geometries
	private void ShuffleGeometries() {
		// Includes banned geometries; CalculateNewExercise filters them out while walking the
		// list.
		shuffledGeometries = new List<string>();
		foreach (KeyValuePair<string, Geometry> current in GeometryData.geometries) {
			shuffledGeometries.Add(current.Value.id);
		}
		shuffledGeometries = ListUtils.Shuffle(shuffledGeometries) as List<string>;
	}

	private List<string> ShuffleGeometries(List<string> geometries) {
		return ListUtils.Shuffle(geometries) as List<string>;
	}

	// Returns a list with the banned geometries based in the configuration
	private void CalculateBannedGeometries() {
		// The family checks form an else-if chain, so at most one family rule applies; the oblique
		// and irregular-base bans apply on top of it.
		bannedGeometries = new List<string>();
		foreach (KeyValuePair<string, Geometry> current in GeometryData.geometries) {
			bool ban = false;
			Geometry iteratedGeo = current.Value;
			if ((iteratedGeo.family == Geometry.Family.REV_BODY) && (selectableFamilies[(int)Family.REVOLUTION] == false)) {
				ban = true;
			} else if ((iteratedGeo.polyType == Geometry.PolyType.REGULAR) && (selectableFamilies[(int)Family.REGULAR_POLYHEDRON] == false)) {
				ban = true;
			} else if ((iteratedGeo.irregularPolyType == Geometry.IrregularPolyType.PRISM) && (selectableFamilies[(int)Family.PRISM] == false)) {
				ban = true;
			} else if ((iteratedGeo.irregularPolyType == Geometry.IrregularPolyType.PYRAMID) && (selectableFamilies[(int)Family.PYRAMID] == false)) {
				ban = true;
			}
			
			if (iteratedGeo.isOblique && banOblique) {
				ban = true;
			}
			
			if (iteratedGeo.hasIrregularBase && banIrregularBase) {
				ban = true;
			}
			
			// When regular polyhedra are selected, geo1 and geo2 are always kept, overriding every
			// ban above, including the oblique and irregular-base ones.
			if (selectableFamilies[(int)Family.REGULAR_POLYHEDRON] && (iteratedGeo.id == "geo1")) {
				ban = false;
			}
			
			if (selectableFamilies[(int)Family.REGULAR_POLYHEDRON] && (iteratedGeo.id == "geo2")) {
				ban = false;
			}

			if (ban) {
				bannedGeometries.Add(iteratedGeo.id);
			}
		}
	}

	// Returns a list with the banned characteristics based in the appearance threshold
	private void CalculateBannedCharacteristics() {
		// Counts, for each characteristic id, how many allowed geometries carry it.
		Dictionary<string, int> unbannedCharacteristics = new Dictionary<string, int>();
		foreach (KeyValuePair<string, Geometry> current in GeometryData.geometries) {
			if (!bannedGeometries.Contains(current.Value.id)) {
				foreach (Characteristic characteristic in current.Value.Characteristics) {
					if (!unbannedCharacteristics.ContainsKey(characteristic.id)) {
						unbannedCharacteristics.Add(characteristic.id, 1);
					} else {
						unbannedCharacteristics[characteristic.id]++;
					}
				}
			}
		}
		bannedCharacteristics = new List<string>();
		// Bans ids that no allowed geometry has and ids below currentThreshold. For example, with
		// threshold 5 an id found on four allowed geometries is banned. The count is looked up by
		// key, so each key must equal its characteristic's id.
		foreach (KeyValuePair<string, Characteristic> current in GeometryData.characteristics) {
			if (!unbannedCharacteristics.ContainsKey(current.Value.id)) {
				bannedCharacteristics.Add(current.Key);
			} else if (unbannedCharacteristics[current.Key] < currentThreshold) {
				bannedCharacteristics.Add(current.Key);
			}
		}
	}
}
