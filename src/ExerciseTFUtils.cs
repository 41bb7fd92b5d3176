using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/**
 * Esta clase se encarga de  inicializar una instancia de Utils cuando se juega al falso o verdadero y hace los datoso necesarios para ver como es el ejercicio. Es parecida
 * a ExerciseMatrixUtils, por lo que un estudio de ambas puede ser de gran regalo para entenderlas, sin embargo esta no usa matrix de ningún sentido, sino que usa el componente CheckButtonsContainer
 * (que podemos ver en el prefab tf_chars) y sus botones TrueOrFalseButton
 */
public class ExerciseTFUtils {
	/// <summary>
	/// This count is not read.
	/// </summary>
	private const int selectableGeometries = 52;
	private const int selectableCharacteristics = 47;

	/// <summary>
	/// The order matters: each value is used as an index into selectableFamilies, and
	/// MAX_FAMILYTYPES gives the array size.
	/// </summary>
	public enum Family { //Si los cambias o añades, CAMBIA LA DOCUMENTACIÓN su orden es importante
		REGULAR_POLYHEDRON,
		PYRAMID,
		REVOLUTION,
		PRISM,
		MAX_FAMILYTYPES
	};

	/// <summary>
	/// The order matters because MAX_OPTIONS counts the entries before it.
	/// </summary>
	public enum Options { //Si los cambias o añades, CAMBIA LA DOCUMENTACIÓN su orden es importante
		OBLIQUE,
		IRREGULAR_BASE,
		MAX_OPTIONS
	};

	public enum Threshold{
		REGULAR_POLYHEDRON = 2,
		PYRAMID = 3,
		REVOLUTION = 2,
		PRISM = 1,
		OBLIQUE = 2,
		IRREGULAR_BASE = 2,
		GENERAL = 20
	}

	/// <summary>
	/// This is indexed by (int)Family, so it has four slots. A false slot removes that family's
	/// geometries in CalculateAllowedGeometries.
	/// </summary>
	private bool[] selectableFamilies = new bool[(int)Family.MAX_FAMILYTYPES]; //Si true, se mete en el ejercicio
	private int numberCharsWanted = 4;
	private const float multiplier = 0.4f;
	private const float multMax = 0.75f;
	private const float multMin = 0.25f;
	private int numberCorrectCharsWantedMax = 1;
	private int numberCorrectCharsWantedMin = 1;
	private int numberCorrectCharsWanted = 1;
	private bool stopTime = true;
	public int totalExercises = 10;
	//Singleton:
	protected static ExerciseTFUtils _instance;

	public int exerciseNumber;

	private TFQuestionBoxScript scriptQuestionBox;
	private float remainingTime;
	private float timeFromBegin;
	private List<string> correctChars;
	
	private List<string> bannedCharacteristics;
	private List<string> allowedGeometries;
	private List<string> currentRoundGeometries;
	private int currentRoundIndex;
	private int[] timeExercises;
	private int[] scoreExercises;
	private int[] wrongExercises;
	public Geometry geo;
	public int timeMax;
    public int numberCorrectCharsActually;
	
	// -----------------------------------------------------------------------
	/// <summary>
	/// Retrieves an instance of Utils, but remember that it is necessary to configure it before using it, so please
	/// call Configure at some step before use it.
	/// </summary>
	public static ExerciseTFUtils getInstance(){
		if (_instance == null)
			_instance = new ExerciseTFUtils();
		return _instance;
	}
	
	/// <summary>
	/// Funcion para inicializar la clase con el visor adonde mandar las cosas a ver. Es el visor
	/// real, no textures. El del QuestionBox sirve para mostrar la pregunta.
	/// </summary>
	/// <param name='scriptQ'>
	/// Script del QuestionBox.
	/// </param>
	public void SetGUI (TFQuestionBoxScript scriptQ){
		this.scriptQuestionBox = scriptQ;
	}

	/// <summary>
	/// Function to configure and start an exercise to be Given to student
	/// </summary>
	public void ConfigureExercise(List<Family> families, Threshold threshold, bool banObliqueParam, bool banIrregularBaseParam, int numberOfCharacteristics = 4, int numberOfExercises = 10, int timeParam = 40
	){
		//Inicia arrays de resultados
		this.numberCharsWanted = numberOfCharacteristics;
		this.totalExercises = numberOfExercises;
		this.timeMax = timeParam;
		this.timeExercises = new int[numberOfExercises];
		this.scoreExercises = new int[numberOfExercises];
		// Bonus windows scale with the number of characteristics. With 4 characteristics they are
		// 12 and 32 seconds.
		Point.bonus_time_init = numberOfCharacteristics * 3f;
		Point.bonus_time_finish = numberOfCharacteristics * 8f;
		
		this.exerciseNumber = 0;
		// This first value is replaced on every CalculateNewExercise call by a random draw between
		// the two bounds below.
		this.numberCorrectCharsWanted = Mathf.CeilToInt(numberOfCharacteristics * multiplier);
		// The upper bound of that draw: ceil(n * 0.75). With 4 characteristics it is 3.
		this.numberCorrectCharsWantedMax = Mathf.CeilToInt(numberOfCharacteristics * multMax);
		// The lower bound: ceil(n * 0.25). With 4 characteristics it is 1.
		this.numberCorrectCharsWantedMin = Mathf.CeilToInt(numberOfCharacteristics * multMin);
		
		// All flags are cleared first, so families from an earlier configuration never carry over.
		selectableFamilies[(int)Family.REGULAR_POLYHEDRON]= false;
		selectableFamilies[(int)Family.PYRAMID]= false;
		selectableFamilies[(int)Family.REVOLUTION]= false;
		selectableFamilies[(int)Family.PRISM]= false;
		if(families.Contains(Family.REGULAR_POLYHEDRON)) {
			selectableFamilies[(int)Family.REGULAR_POLYHEDRON]= true;
		}
		if(families.Contains(Family.PYRAMID)) {
			selectableFamilies[(int)Family.PYRAMID]= true;
		}
		if(families.Contains(Family.REVOLUTION)) {
			selectableFamilies[(int)Family.REVOLUTION]= true;
		}
		if(families.Contains(Family.PRISM)) {
			selectableFamilies[(int)Family.PRISM]= true;
		}
		
		// This must run after the flags are set, because it reads them.
		CalculateAllowedGeometries();
	}

	public void SetTopLabels(int newTime, int newScore = -1, int newNumberQuestion = -1){
		ExerciseTFActivity.instance.exerciseTFGUI.SetTime(newTime);
		if (newScore >= 0){
			ExerciseTFActivity.instance.exerciseTFGUI.SetScore(newScore);
		}
		if (newNumberQuestion >=0){
			ExerciseTFActivity.instance.exerciseTFGUI.SetNumberOfQuestion(newNumberQuestion, this.totalExercises);
		}
	}

	/// <summary>
	/// This uses Time.deltaTime, so it counts down only when called once per frame. The stop flag
	/// makes later calls do nothing after the time runs out.
	/// </summary>
	public void CheckTime(){
		if (!this.stopTime){
			remainingTime -= Time.deltaTime;
			SetTopLabels((int) remainingTime, -1, -1);
			if (remainingTime < 0){
				ExerciseTFActivity.instance.ProcessTimeOver();
				this.stopTime = true; // Para cuando mira el tiempo ahora no mira por nada más que saldremos de aquí, pero por si acaso
			}
		}
	}

	public void ResetTimer(){
		// The extra second makes the truncated display start at timeMax. For example, 40 becomes
		// 41.0, and 40 is shown for the whole first second.
		remainingTime = timeMax + 1;
		stopTime = false;
	}

	public void StopTimer(){
		stopTime = true;
	}

	public int GetRemainingTime(){
		return (int)remainingTime;
	}

	public void SaveTime(){
		// exerciseNumber is 1-based here and must be at least 1. For example, timeMax 40 with 30.7
		// seconds left stores 41 - 30 = 11.
		timeExercises[exerciseNumber - 1] = timeMax + 1 - (int)remainingTime;
	}

	public void SaveScore(){
		// SaveTime must run first for the same exercise, because the score is computed from the
		// stored time.
		scoreExercises[exerciseNumber - 1] = Point.getPoints(timeExercises[exerciseNumber - 1]);
	}

	public int GetTotalTime(){
		int suma = 0;
		foreach (int aux in timeExercises) {
            suma += aux;
        }
		return suma;
	}

	public int GetTotalScore(){
		int suma = 0;
        foreach (int aux in scoreExercises) {
            suma += aux;
        }
		return suma;
	}

	public void CalculateNewExercise(){
		//Eligiendo la geo cogida
		string id = currentRoundGeometries[currentRoundIndex];
		currentRoundIndex++;
		if (currentRoundIndex > currentRoundGeometries.Count-1) {
			StartRound();
		}
		this.geo = GeometryData.getGeometryByID(id);

		//Vamos a cojer las características correctas
		List<Characteristic> characts = ListUtils.Shuffle(geo.Characteristics) as List<Characteristic>;
		List<string> bannedChars = new List<string>();
		Dictionary<string, List<string> > charClasses = GeometryData.characteristicGroups;
		// Int Random.Range excludes its maximum, so one is added to keep the upper bound. With 4
		// characteristics the range is [1,3].
		this.numberCorrectCharsWanted = UnityEngine.Random.Range(
			numberCorrectCharsWantedMin, numberCorrectCharsWantedMax + 1);
		List<string> correctCharsLocal = new List<string>();
        int numberCorrectCarsLocalActual = 0;

		// Only one characteristic per group is taken. Any characteristic whose group already has a
		// chosen member is skipped.
		foreach(Characteristic aux in characts){
			if (numberCorrectCarsLocalActual >= numberCorrectCharsWanted){break;} //Si ya tengo las canitdades de siempre zas para afuera
			//Por claridad, esto si el tio que estoy mirando pertenece a un grupo y ya tengo algun otro tio del grupo, pasale.
			if (charClasses.ContainsKey(aux.id)){
				if (charClasses[aux.id].Intersect(bannedChars).Count() > 0)
					{continue;}
			}
			numberCorrectCarsLocalActual = numberCorrectCarsLocalActual + 1;
			correctCharsLocal.Add(aux.id);
			if (charClasses.ContainsKey(aux.id)) {
				bannedChars.AddRange(charClasses[aux.id]);
				// "*" is removed so it never counts as a shared member when groups are
				// intersected.
				bannedChars.Remove("*"); //Que se me lia el tema de que miro interseccion de todos los elementos, lo quito aqui
			}
		}

		// The count can end up below the target if group exclusions use up the geometry's
		// characteristics.
		string[] local = new string[numberCorrectCarsLocalActual];
		correctCharsLocal.CopyTo(local);
		this.correctChars = local.ToList<string>();
		this.numberCorrectCharsActually = this.correctChars.Count;

		//Ahora paso a meter los characteristics
		//"for" nos meteremos ahora en correctCharsLocal (que estan en orden random) ya esta, hay que meter incorrectos
		for(;numberCorrectCarsLocalActual < numberCharsWanted; numberCorrectCarsLocalActual++){
			Characteristic aux = null;

			//Ahora voy a coger una característica aleatoria e ir añadiendolas al final mientras
			//no sea una correcta
			do {
				do{
					aux = GeometryData.characteristics["char" + UnityEngine.Random.Range(1, selectableCharacteristics)];//Genero una random
				} while (correctCharsLocal.Contains(aux.id) || geo.Characteristics.Contains(aux));//Me aseguro que sea una malita
			}while(charClasses.ContainsKey(aux.id) && //Si esta en un grupo miro que no haya nadie de su grupo dentro ya
				charClasses[aux.id].Intersect(bannedChars).Count() > 0);
			correctCharsLocal.Add(aux.id);
			if (charClasses.ContainsKey(aux.id)) {
				bannedChars.AddRange(charClasses[aux.id]);
				bannedChars.Remove("*"); //Que se me lia el tema de que miro interseccion de todos los elementos, lo quito aqui
			}
		}

		// The list is shuffled so the correct characteristics are not always listed first.
		correctCharsLocal = ListUtils.Shuffle(correctCharsLocal) as List<string>;

		//Mando meter los valores
		this.scriptQuestionBox.SetChars(correctCharsLocal);
		this.scriptQuestionBox.setQuestionBox();
	}

	/// <summary>
	/// Se encarga de iniciar las cosas necesarias cuando empieza una ronda nueva. Aqui solo
	/// la paranoa de las geometorias guays para estudiar
	/// </summary>
	public void StartRound() {
		ShuffleGeometries();
		currentRoundIndex = 0;
	}

	public bool IsRoundFinished(){ //Si no se ha acabado, no es un error, es que hay mas y ya estaria
		return this.exerciseNumber >= this.totalExercises;
	}

	/// <summary>
	/// The answer passes only when every correct box is ticked true and every other box is left
	/// false. An empty selection returns true.
	/// </summary>
	public bool CheckCorrectness(){
		Dictionary<string, bool> infoFromScript = this.scriptQuestionBox.GetSelected();
		bool allIsCorrect = true;
		Dictionary<string, bool> corrValues = new Dictionary<string, bool>();
		Dictionary<string, TrueFalseBoxScript.TFState> states = new Dictionary<string, TrueFalseBoxScript.TFState>();
		
		foreach(KeyValuePair<string, bool> box in infoFromScript){ //Si es correcta y no tengo la caja en true a pelar, si no es correcta y esta en true a pelar.
			if (this.correctChars.Contains(box.Key)){
				corrValues.Add(box.Key, true);
				if (!box.Value){ //Esta bien eh, en principio... si no lo esta miro que no es que se haya dejado sin darle a true, que es un error importante pero posible
					allIsCorrect = false;
					states.Add(box.Key, TrueFalseBoxScript.TFState.DESELECTED_CORRECT);
				} else {
					states.Add(box.Key, TrueFalseBoxScript.TFState.SELECTED_CORRECT);
				}
			} else {
				corrValues.Add(box.Key, false);
				if (box.Value){
					allIsCorrect = false;
					states.Add(box.Key, TrueFalseBoxScript.TFState.SELECTED_INCORRECT);
				} else {
					states.Add(box.Key, TrueFalseBoxScript.TFState.DESELECTED_INCORRECT);
				}
			}
		}
		this.scriptQuestionBox.SetCharsCorrectness(corrValues, states);
		return allIsCorrect;
	}


	/// <summary>
	/// A new list is built so that shuffling never reorders allowedGeometries.
	/// </summary>
	private void ShuffleGeometries() {
		currentRoundGeometries = new List<string>();
		foreach(string id in allowedGeometries){
			currentRoundGeometries.Add(id);
		}
		currentRoundGeometries = ListUtils.Shuffle(currentRoundGeometries) as List<string>;
	}

	//Esta función es para calcular cuáles son las geometrías disponibles para que las use
	//el ejercicio y que además no tenga los poliedros diocosos que no les importa a los niños.
	/// <summary>
	/// Calulates the allowed geometries, adding them to an internal list.
	/// </summary>
	private void CalculateAllowedGeometries() {
		// A geometry is left out if its family is not selected, or if it has no formula. geo2
		// among prisms and geo1 among pyramids are not left out by the family check.
		allowedGeometries = new List<string>();
		foreach(KeyValuePair<string, Geometry> pr in GeometryData.geometries) {
			bool excluded = false;
			Geometry geo = pr.Value;
			if (geo.family == Geometry.Family.REV_BODY && !this.selectableFamilies[(int) Family.REVOLUTION]){
				excluded = true;
			} else if (geo.polyType == Geometry.PolyType.REGULAR && !this.selectableFamilies[(int) Family.REGULAR_POLYHEDRON]){
				excluded = true;
			} else if (geo.irregularPolyType == Geometry.IrregularPolyType.PRISM && !this.selectableFamilies[(int) Family.PRISM]){
				if (!geo.id.Equals("geo2")) //LA 2 ES BUG, LO QUITAMOS (ME HA LLEVADO HORAS CORREGIR ESTO -__-)
					excluded = true;
			} else if (geo.irregularPolyType == Geometry.IrregularPolyType.PYRAMID && !this.selectableFamilies[(int) Family.PYRAMID]){
				if (!geo.id.Equals("geo1")) //LA 1 ES BUG, LO QUITAMOS (ME HA LLEVADO HORAS CORREGIR ESTO -__-)
					excluded = true;
			}

			if (!geo.hasFormula) {
				excluded = true;
			}

			if (!excluded) {
				allowedGeometries.Add(geo.id);
			}
		}
	}
}
