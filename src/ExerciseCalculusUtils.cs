/*
 * Produces the calculus exercises. ConfigureExercise turns the chosen families into a list of
 * allowed geometry ids, and StartRound shuffles them into a round. Each CalculateNewExercise takes
 * the next id, draws random measurements, computes up to four expected results and fills the
 * question box given through SetGUI, and CheckCorrectness later compares the player's numbers with
 * those stored results. A per-exercise countdown runs through ResetTimer, CheckTime each frame and
 * StopTimer, while SaveTime and SaveScore store the spent seconds and points in slot
 * exerciseNumber - 1. One shared instance from getInstance holds all of this state between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class ExerciseCalculusUtils
{
	/// <summary>
	/// Families the player can pick; MAX_FAMILYTYPES is the count of the others, used to size
	/// selectableFamilies.
	/// </summary>
	public enum Family
	{
		REGULAR_POLYHEDRON,
		PYRAMID,
		REVOLUTION,
		PRISM,
		MAX_FAMILYTYPES
	}
	
	private const int numberOfAttemptsGeometry = 10; 
	private const int numberOfAttemptsGeometryChars = 10;
	private const int numberOfAttemptsCharacteristic = 100;
	private const int selectableGeometries = 52;
	private const int numberCorrectsMin = 1;
	private const int numberCorrectsMax = 6;
	public const int roundNumber = 1;
	private CalculusQuestionBoxScript scriptQuestionBox;
	
	/// <summary>
	/// Indexed by the Family enum values.
	/// </summary>
	private bool[] selectableFamilies = new bool[(int)Family.MAX_FAMILYTYPES];
	
	protected static ExerciseCalculusUtils _instance;
	/// <summary>
	/// Creates the instance lazily on the first call; every later call returns that same object, so
	/// configuration, round and counters persist across screens.
	/// </summary>
	public static ExerciseCalculusUtils getInstance()
	{
		if (_instance == null) {
	    	_instance = new ExerciseCalculusUtils();
		}
		return _instance;
	}

    /// <summary>
    /// Must be called before CalculateNewExercise, which writes formulas and values into this box.
    /// </summary>
    public void SetGUI(CalculusQuestionBoxScript scriptQ) {
        this.scriptQuestionBox = scriptQ;
    }
	
	public int totalExercises = 10;
	public int exerciseNumber;
	
	private float remainingTime;
	private float timeFromBegin;
	private bool stopTime = true;
	private int[] timeExercises;
	private int[] scoreExercises;
	private int[] wrongExercises;
	public int timeMax;
	
	private List<string> allowedGeometries;
	private List<string> currentRoundGeometries;
	private int currentRoundIndex;
	private double[] correctValues;

    private static FormulaUtils fu = new FormulaUtils();

	/// <summary>
	/// Resets counters and family flags, then rebuilds the allowed geometry list; it does not
	/// shuffle, so StartRound must run before the first CalculateNewExercise.
	/// </summary>
	public void ConfigureExercise(List<Family> families, int numberOfExercises = 10, 
	                              int timeParam = 40)
	{
		// Counters initialization
		totalExercises = numberOfExercises;
		timeMax = timeParam;
		
		// One slot per exercise, so exerciseNumber must be between 1 and numberOfExercises
		// whenever SaveTime or SaveScore index these arrays.
		timeExercises = new int[numberOfExercises];
		scoreExercises = new int[numberOfExercises];
		
		// Bonus-time bounds for Point, set here before SaveScore turns a spent time into points
		// through Point.getPoints.
		Point.bonus_time_init = 60;
		Point.bonus_time_finish = 260;
		
		exerciseNumber = 0;
		
		// Cleared first so a family chosen in an earlier configuration does not stay enabled.
		selectableFamilies[(int)Family.REGULAR_POLYHEDRON] = false;
		selectableFamilies[(int)Family.PYRAMID] = false;
		selectableFamilies[(int)Family.REVOLUTION] = false;
		selectableFamilies[(int)Family.PRISM] = false;

		if (families.Contains(Family.REGULAR_POLYHEDRON)) {
			selectableFamilies[(int)Family.REGULAR_POLYHEDRON] = true;
		}
		if (families.Contains(Family.PYRAMID)) {
			selectableFamilies[(int)Family.PYRAMID] = true;	
		}
		if (families.Contains(Family.REVOLUTION)) {
			selectableFamilies[(int)Family.REVOLUTION] = true;	
		}
		if (families.Contains(Family.PRISM)) {
			selectableFamilies[(int)Family.PRISM] = true;	
		}
		CalculateAllowedGeometries();
	}

    /// <summary>
    /// A negative score or question number leaves that label unchanged; the time label is updated
    /// on every call.
    /// </summary>
    public void SetTopLabels(int newTime, int newScore = -1, int newNumberQuestion = -1) {
        ExerciseCalculusActivity.instance.exerciseCalculusGUI.setTime(newTime);
        if (newScore >= 0) {
            ExerciseCalculusActivity.instance.exerciseCalculusGUI.setScore(newScore);
        }
        if (newNumberQuestion >= 0) {
            ExerciseCalculusActivity.instance.exerciseCalculusGUI.setNumberOfQuestion
                                             (newNumberQuestion, totalExercises);
        }
    }

    /// <summary>
    /// Called every frame; counts down by the frame time and, on the first frame the value drops
    /// below zero, reports time over once and stops further counting.
    /// </summary>
    public void CheckTime() {
        if (!stopTime) {
            remainingTime -= Time.deltaTime;
        	SetTopLabels((int)remainingTime, -1, -1);       
        	if (remainingTime < 0) {
                ExerciseCalculusActivity.instance.ProcessTimeOver();
                stopTime = true;
            }
		}
	}

	public void ResetTimer()
	{
		// Starting one second above timeMax keeps the truncated display at timeMax for the first
		// second: with timeMax 40 it starts at 41 and shows 40 until it falls below 40.
		remainingTime = timeMax + 1;
		stopTime = false;
	}
	
	public void StopTimer()
	{
		stopTime = true;	
	}
	
	public int GetRemainingTime()
	{
		return (int)remainingTime;	
	}
	
	public void SaveTime()
	{
		// Elapsed whole seconds: with timeMax 40 and 25.7 seconds left, the cast gives 25 and 41 -
		// 25 = 16 is stored.
		timeExercises[exerciseNumber - 1] = timeMax + 1 - (int)remainingTime;
	}
	
	public void SaveScore()
	{
		// Reads the time stored by SaveTime for the same slot, so SaveTime must run first.
		scoreExercises[exerciseNumber - 1] = Point.getPoints(timeExercises[exerciseNumber - 1]);
	}
	
	public int GetTotalTime()
	{
		int total = 0;
		
		foreach (int i in timeExercises) {
			total += i;
		}
		
		return total;
	}
	
	public int GetTotalScore()
	{
		int total = 0;
		
		foreach (int i in scoreExercises) {
			total += i;
		}
		
		return total;
	}

    /// <summary>
    /// Precondition: StartRound has run and the allowed list is not empty, otherwise there is no id
    /// at currentRoundIndex.
    /// </summary>
    public string CalculateNewExercise() {
        // Get geometry
        string id = currentRoundGeometries[currentRoundIndex];
        // Increase next geometry
        currentRoundIndex++;
        // Once the last id of the round has been taken, a fresh shuffle is made and the index
        // returns to 0; the id already read is still used for this exercise.
        if (currentRoundIndex > currentRoundGeometries.Count - 1) {
            this.StartRound();
        }
        
        Geometry geo = GeometryData.getGeometryByID(id);
        // Calculate values
        Dictionary<string, double> values = this.GetValues(geo, geo.variables.ToList());
        this.CalculateNewCorrectAnswers(geo, geo.formulas, values);

        // Initialize question box
        scriptQuestionBox.setFormulas(geo.formulas);
        ExerciseCalculusActivity.instance.exerciseCalculusGUI.SetGeometryName(geo.Name);
        scriptQuestionBox.setQuestionBox(values);
        // Return new id
        return id;
    }
	
	public void StartRound()
	{
		ShuffleGeometries();
		currentRoundIndex = 0;
	}
	
	/// <summary>
	/// Compares each entered value with the stored answer at the same index, so values may hold at
	/// most four entries. A match at one decimal counts, as does a match with the answer shifted by
	/// 0.05 either way: for an answer of 3.14, direct rounding gives 3.1 and 3.19 rounds to 3.2, so
	/// both 3.1 and 3.2 are accepted.
	/// </summary>
	public List<bool> CheckCorrectness(double[] values)
	{
		List<bool> correct = new List<bool>();
		for (int i = 0; i < values.Length; i++) {
			if (Math.Round(correctValues[i], 1) == Math.Round(values[i], 1)) {
				correct.Add(true);
			} else if (Math.Round(correctValues[i] + 0.05, 1) == Math.Round(values[i], 1)) {
				correct.Add(true);
			} else if (Math.Round(correctValues[i] - 0.05, 1) == Math.Round(values[i], 1)) {
				correct.Add(true);
			} else {
				correct.Add(false);
			}
		}

		return correct;
	}
	
	public double[] GetCorrectValues()
	{
		return correctValues;	
	}
	#region PrivateMethods
	
	/// <summary>
	/// Walks every known geometry and keeps the ids that pass the family and formula checks; runs
	/// on each ConfigureExercise.
	/// </summary>
	private void CalculateAllowedGeometries()
	{
		this.allowedGeometries = new List<string>();
		
		foreach (KeyValuePair<string, Geometry> de in GeometryData.geometries) {
			bool excluded = false;
			Geometry geo = de.Value;
			
			// A geometry is kept only when its family is selected and it has a formula. The geo2
			// prism and the geo1 pyramid are excluded from those checks and are never excluded on
			// family grounds.
			if (geo.family == Geometry.Family.REV_BODY && !selectableFamilies[(int)Family.REVOLUTION]) {
				excluded = true;
			} else if (geo.polyType == Geometry.PolyType.REGULAR && !selectableFamilies[(int)Family.REGULAR_POLYHEDRON]) {
				excluded = true;
			} else if (geo.irregularPolyType == Geometry.IrregularPolyType.PRISM && !selectableFamilies[(int)Family.PRISM]) {
				if (!geo.id.Equals("geo2")) {
					excluded = true;
				}
			} else if (geo.irregularPolyType == Geometry.IrregularPolyType.PYRAMID && !selectableFamilies[(int)Family.PYRAMID] && !geo.id.Equals("geo1")) {
				excluded = true;
			}

			// Applies to every geometry, geo1 and geo2 included.
			if (!geo.hasFormula) {
				excluded = true;
			}
			
			if (!excluded) {
				this.allowedGeometries.Add(geo.id);
			}
		}
	}

	/// <summary>
	/// Always fills four slots. Each formula code selects the body's volume or area expression or
	/// one of its face area expressions; an unknown code stores -1, and the slots after the last
	/// formula store -2. For formulas {"V", "A"} the result is volume, area, -2, -2. formulas may
	/// hold at most four codes.
	/// </summary>
	private void CalculateNewCorrectAnswers(Geometry geo, string[] formulas, 
                                            Dictionary<string, double> values) {
        this.correctValues = new double[4];

        int i = 0;
        for (; i < formulas.Length; i++) {
            string formulaText;
            if (formulas[i] == "V") {
                formulaText =  geo.volumeFormulaEval;
            } else if (formulas[i] == "A") {
                formulaText =  geo.areaFormulaEval;
            }  else if (formulas[i] == "F") {
                formulaText =  GeometryData.faces[geo.faceGeneral].areaFormulaEval;
            } else if (formulas[i] == "B") {
                formulaText = GeometryData.faces[geo.faceBase].areaFormulaEval;
            } else if (formulas[i] == "L") {
                formulaText = GeometryData.faces[geo.faceLateral].areaFormulaEval;
            } else if (formulas[i] == "M") {
                formulaText = GeometryData.faces[geo.faceLateral2].areaFormulaEval;
            } else {
                correctValues[i] = Math.Round(-1d, 1);
                continue;
            }
            
            correctValues[i] = fu.Calculate(new FormulaClass(formulaText), values);
        }
        for (; i < 4; i++) {
            correctValues[i] = -2;
        }
	}

	/// <summary>
	/// Builds one value per variable letter. Random.Range with integer bounds returns 1 to 4, so
	/// drawn measurements are whole numbers, and most draws are also written back onto geo. A
	/// repeated letter keeps its first value, and every letter must be one handled here, because
	/// the log line reads values[variable] and throws for a missing key.
	/// </summary>
	private Dictionary<string, double> GetValues(Geometry geo, List<string> variables)
	{
		Dictionary<string, double> values = new Dictionary<string, double>();


		foreach (string variable in variables) {
			if (variable.Equals("a") && !values.ContainsKey(variable)) {
				// geo12 takes its edge from EdgeRhombus instead of a random draw.
				if(geo.id == "geo12"){
					values.Add(variable, (float)Math.Round(geo.EdgeRhombus, 1));
				}
				else{
		            // RANDOM
		         	geo.Edge = (float)Math.Round((float)UnityEngine.Random.Range(1, 5), 1);
					values.Add(variable, geo.Edge);
				}
			} else if (variable.Equals("h") && !values.ContainsKey(variable)) {
		            // RANDOM
		            geo.Height = (float)Math.Round((float)UnityEngine.Random.Range(1, 5), 1);
					values.Add(variable, geo.Height);
			} else if (variable.Equals("d") && !values.ContainsKey(variable)) {
		            // RANDOM
		            geo.Diagonal1 = (float)Math.Round(
            			(float)UnityEngine.Random.Range(1, 5), 1);
					values.Add(variable, geo.Diagonal1);
			} else if (variable.Equals("e") && !values.ContainsKey(variable)) {
		            // RANDOM
		            geo.Diagonal2 = (float)Math.Round(
            			(float)UnityEngine.Random.Range(1, 5), 1);
					values.Add(variable, geo.Diagonal2);
			} else if (variable.Equals("r") && !values.ContainsKey(variable)) {
	            // RANDOM
	            geo.Radius = (float)Math.Round((float)UnityEngine.Random.Range(1, 5), 1);
				values.Add(variable, geo.Radius);
			} else if (variable.Equals("s") && !values.ContainsKey(variable)) {
				// s also writes geo.Edge, so when a and s both appear, geo.Edge ends with the
				// later draw while the dictionary keeps both values.
				geo.Edge = (float)Math.Round(
            			(float)UnityEngine.Random.Range(1, 5), 1);
				values.Add(variable, geo.Edge);
			} else if (variable.Equals("t") && !values.ContainsKey(variable)) {
				geo.Edge2 = (float)Math.Round(
            			(float)UnityEngine.Random.Range(1, 5), 1);
				values.Add(variable, geo.Edge2);
			} else if (variable.Equals("y") && !values.ContainsKey(variable)) {
				values.Add(variable, (float)Math.Round(geo.ApothemFace, 1));
			} else if (variable.Equals("x") && !values.ContainsKey(variable)) {
				values.Add(variable, (float)Math.Round(geo.ApothemBase, 1));
			} else if (variable.Equals("z") && !values.ContainsKey(variable)) {
				values.Add(variable, (float)Math.Round(geo.ApothemBase, 1));
			}
			Printer.Log("Value of " + variable + ": " + values[variable].ToString(),
			             Printer.Filter.EXERCISE);
		}
		
		return values;
	}
	
	/// <summary>
	/// Copies the allowed ids into a new list before shuffling, so allowedGeometries itself is not
	/// passed to ListUtils.Shuffle.
	/// </summary>
	private void ShuffleGeometries()
	{
		currentRoundGeometries = new List<string>();
		foreach (string geoID in allowedGeometries) {
			currentRoundGeometries.Add(geoID);
		}
		
		currentRoundGeometries = ListUtils.Shuffle(currentRoundGeometries) as List<string>;
	}

	#endregion
}
