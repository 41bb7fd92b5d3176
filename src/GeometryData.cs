using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static cache for the table data. It is filled once by cacheDataAndInstantiation. Lookups trim
/// the id, so keys must be stored trimmed to be found.
/// </summary>
public static class GeometryData {

    // Caché de datos.
	private static Dictionary<string, Composition> compositions = new Dictionary<string, Composition>();
    public static Dictionary<string, Characteristic> characteristics = new Dictionary<string, Characteristic>();
    public static Dictionary<string, Face> faces = new Dictionary<string, Face>();
    public static Dictionary<string, Geometry> geometries = new Dictionary<string, Geometry>();
	public static Dictionary<string, List<string>> characteristicGroups =  new Dictionary<string, List<string>>();
    public static List<GameObject> instantiatedGeometry = new List<GameObject>();
	public static List<string> tipsGeneral = new List<string>();
	public static List<string> tipsRegular = new List<string>();
	public static List<string> tipsPrism = new List<string>();
	public static List<string> tipsPyramid = new List<string>();
	public static List<string> tipsRevolution = new List<string>();
	public static List<string> tipsForbidArab = new List<string>();
	public static Dictionary<string, List<string>> tipsGeometry = new Dictionary<string, List<string>>();
	//manejador de tips

    // SECTION: Getters 

    /// <summary>
    /// Retorna la geometria desde el arreglo de geometrias instanciadas buscando por su ID.
    /// </summary>
    /// <param name="id">Id correspondiente a la geometría</param>

    public static GameObject getGeometryObject(string id) {
        // Linear search in instantiation order. It returns the first object whose Geometry id
        // equals the trimmed id, or null if no object matches.
        foreach(GameObject go in instantiatedGeometry) {
            if (go.GetComponent<MonoGeometry>().geometry.id.Equals(id.Trim())) {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Retorna Geometry en caso de existir buscandolo por su ID.
    /// </summary>
    /// <param name="id">Identificador</param>
    public static Geometry getGeometryByID(string id) {
        if (geometries.ContainsKey(id.Trim())) {
            return geometries[id.Trim()];
        }
        return null; 
    }

    /// <summary>
    /// Retorna una característica en caso de existir, mediante su ID.
    /// </summary>
    /// <param name="id">ID de la característica.</param>
    public static Characteristic getCharacteristicByID(string id) {
        if (characteristics.ContainsKey(id.Trim())) {
            return characteristics[id.Trim()];
        }
        return null;
    }

    /// <summary>
    /// Retorna un Face en caso de existir, mediante su ID.
    /// </summary>
    /// <param name="id">Id de la cara a representar.</param>
    public static Face getFaceByID(string id) {
        if (faces.ContainsKey(id.Trim())) {
            return faces[id.Trim()];
        }
        return null;
    }

    /// <summary>
    /// Busca un Face por el nombre de su figura asociada.
    /// </summary>
    /// <param name="name">Nombre de la figura geométrica asociada a la cara</param>
    public static Face getFaceByName(string name) {
        Face result = null;
        foreach (KeyValuePair<string,Face> keyVal in faces) {
            // There is no break, so when several shapes occur in the name, the last matching face
            // in dictionary order wins. The comparison ignores case.
            if (name.Contains(keyVal.Value.shape, StringComparison.OrdinalIgnoreCase)) {
                result = keyVal.Value;
            }
        }
        return result;
    }

    /// <summary>
    /// Retorna el composition definido por su ID, en caso de existir.
    /// </summary>
    /// <param name="id">Identificador del composition solicitado.</param>
    public static Composition getCompositionByID(string id) {
        if (compositions.ContainsKey(id.Trim())) {
            return compositions[id.Trim()];
        }
        return null;
    }

    /// <summary>
    /// Crea los objetos principales que se utilizaran durante la ejecución en base a los archivos ingresados.
    /// </summary>
    /// <param name="facesFile">Direccion de las relaciones de caras</param>
    /// <param name="characteristicsFile">Direccion de caracteristicas de geometrias</param>
    /// <param name="geometriesFile">Direccion de informacion de geometrias</param>
    /// <param name="compositionFile">Direccion de informacion de composicion</param>
    /// <param name="GeoCharacteristicAssociatonFile">Direccion de asociacion de Geometria y Caracteristica</param>
    /// <param name="GeoFacesAssociationFile">Direccion de asociacion de Geometria y Caras</param>
    /// <param name="GeoCompositionAssociationFile">Direccion de asociacion de Geometria y Composicion</param>
    /// <param name="characteristicsPropertiesFile">Direccion de archivo de comportamientos en almacenamiento de caracteristicas</param>
	public static void cacheDataAndInstantiation(
		string facesFile, 
		string characteristicsFile, 
		string geometriesFile, 
		string compositionFile, 
		string GeoCharacteristicAssociatonFile, 
		string GeoFacesAssociationFile, 
        string GeoCompositionAssociationFile, 
        string characteristicsPropertiesFile,
		string tipsFile){

        // The order matters. The four entity caches must be filled before the associate* steps,
        // which look entities up by id. Instantiation runs last so each MonoGeometry receives a
        // fully linked Geometry. Every step switches the shared parser's file, so the steps must
        // run one after another.
        cacheCharacteristics(characteristicsFile);
		cacheCompositions(compositionFile);
        cacheFaces(facesFile);
        cacheGeometries(geometriesFile);
        cacheCharacteristicsExclusives(characteristicsPropertiesFile);
		cacheTips(tipsFile);

		associateCharacteristics(GeoCharacteristicAssociatonFile);
        associateCompositions(GeoCompositionAssociationFile);
        associateFaces(GeoFacesAssociationFile);

        instantiateGeometry();
    }

    // SECTION: Funciones de apoyo para la carga de datos en memoria y asociacion de caracteristicas.

    /// <summary>
    /// Cachea las caracteristicas en un diccionario propio de la clase.
    /// </summary>
    /// <param name="file">Archivo con caracteristica y nombre.</param>
    private static void cacheCharacteristics(string file) {
        // MatrixParserCSV.Instance is shared state, so the file must be set before any key or
        // value is read.
        MatrixParserCSV.Instance.file = file;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

        // Iteramos las keys, las agregamos como característica al diccionario.
        foreach (string key in rowsKey) {
            Characteristic characteristic = new Characteristic();
            characteristic.id = key.Trim();
            // Dictionary.Add throws on a duplicate id, which aborts the whole load.
            characteristics.Add(characteristic.id, characteristic);
        }
    }

    private static void cacheCompositions(string file) {
        MatrixParserCSV.Instance.file = file;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

        // Iteramos las keys, las agregamos como composición al diccionario.
        foreach (string key in rowsKey) {
            if (!string.IsNullOrEmpty(key)) {

                // A key with an underscore is treated as "base_suffix" and stored as a sub-id of
                // the base composition. For example, "C1_2" is appended to C1.subIDs. A suffix
                // containing 'd' is skipped. The base row must come earlier in the file, or the
                // lookup returns null and the Add throws.
                if (!key.Contains("_")) {
                    Composition composition = new Composition();
                    composition.id = key.Trim();
                    compositions.Add(composition.id, composition);
                } else {
                    if (!key.Split('_')[1].Contains("d")) {
                        // Buscar el composition original y se agrega este id a la lista.
                        getCompositionByID(key.Split('_')[0]).subIDs.Add(key);
                    }
                }
            }
        }
    }

    private static void cacheFaces(string file) {
        MatrixParserCSV.Instance.file = file;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

        // Iteramos las keys, las agregamos como cara al diccionario.
        foreach (string key in rowsKey) {
            List<string> columValues = MatrixParserCSV.Instance.getValuesFromRow(key.Trim()) as List<string>;
            Face face = new Face();

            face.id = key.Trim();
            // Column 0 may hold several drawable area formulas separated by ';'. Enum.Parse below
            // uppercases the text and throws on an unknown name. ushort.Parse throws on an empty
            // or non-numeric cell.
            string[] faceDraws = columValues[0].Split(';');
            foreach (string faceDraw in faceDraws) {
                face.areaFormulaDraw.Add(faceDraw);
            }            
            face.areaFormulaEval = columValues[1];
            face.variables = columValues[2];
            face.type = (Face.faceType)Enum.Parse(typeof(Face.faceType), columValues[3].ToUpper());
            face.shape = columValues[4];
            face.sides = ushort.Parse(columValues[5]);
            faces.Add(face.id, face);

        }
    }

    private static void cacheGeometries(string file) {
        MatrixParserCSV.Instance.file = file;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

        // Iteramos las keys, las agregamos como geometría al diccionario.
        foreach (string key in rowsKey) {
            List<string> columValues = MatrixParserCSV.Instance.getValuesFromRow(key.Trim()) as List<string>;
            Geometry geometry = new Geometry();

            geometry.id = key.Trim();
            geometry.objectName = columValues[0];
            geometry.family = (Geometry.Family)Enum.Parse(typeof(Geometry.Family), columValues[1].ToUpper());
            if(!columValues[2].Equals(string.Empty)) {
                geometry.polyType = (Geometry.PolyType)Enum.Parse(typeof(Geometry.PolyType), columValues[2].ToUpper());
            }
            if (!columValues[3].Equals(string.Empty)) {
                geometry.irregularPolyType = (Geometry.IrregularPolyType)Enum.Parse(typeof(Geometry.IrregularPolyType), columValues[3].ToUpper());
            }
            // Flags are set only by a cell that is exactly "x". Anything else leaves them false.
            if (columValues[4] == "x") { geometry.isOblique = true; }
            geometry.obliqueID = columValues[5];
            if (columValues[6] == "x") { geometry.hasIrregularBase = true; }
            if (columValues[7] == "x") { geometry.hasFormula = true; }
            geometry.volumeFormulaDraw = columValues[8];
            geometry.volumeFormulaEval = columValues[9];
            geometry.facesNumber = ushort.Parse(columValues[10]);
            geometry.verticesNumber = ushort.Parse(columValues[11]);
            geometry.edgesNumber = ushort.Parse(columValues[12]);
            geometry.areaFormulaDraw = columValues[13];
            geometry.areaFormulaEval = columValues[14];
            // Space-separated lists. An empty cell becomes an empty array rather than an array
            // holding one empty string.
            if (!columValues[15].Equals(string.Empty)) {
                geometry.variables = columValues[15].Split(' ');
            } else {
                geometry.variables = new string[0];
            }
            if (!columValues[16].Equals(string.Empty)) {
                geometry.formulas = columValues[16].Split(' ');
            } else {
                geometry.formulas = new string[0];
            }
			if (!columValues [17].Equals(string.Empty)) {
				geometry.legend = columValues [17].Split (' ');
			} else {
				geometry.legend = new string[0];
			}
            geometries.Add(geometry.id, geometry);
        }
    }

    private static void associateCharacteristics(string geoCharsFile) {
        MatrixParserCSV.Instance.file = geoCharsFile;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

        // Iteramos todas las geometrías para asociarles sus caracteristicas, buscando en la matriz.
        foreach (KeyValuePair<string, Geometry> geometryKeyVal in geometries) {
            // Buscar en la matriz.
            foreach(string rowKey in rowsKey) {
                // This only logs; the loop still goes on with the null value.
                if (rowKey == null || geometryKeyVal.Value.id == null) {
                    Debug.Log("NULL");
                }
                // Matrix layout: rows are characteristic ids and columns are geometry ids. A
                // trimmed "x" links the characteristic to the geometry.
                string charContent = MatrixParserCSV.Instance.getValue(rowKey, geometryKeyVal.Value.id);

                if (!string.IsNullOrEmpty(charContent)) {
                    charContent = charContent.Trim();
                }
                if (charContent.Equals("x")) {
                    geometryKeyVal.Value.geoCharacteristics.Add(getCharacteristicByID(rowKey.Trim()));
                }
            }            
        }
    }

    private static void associateCompositions(string geoCompsFile) {
        MatrixParserCSV.Instance.file = geoCompsFile;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> columKeys = MatrixParserCSV.Instance.getColumsKeys() as List<string>;

        // Iteramos todas las geometrías para asociarles su composición, buscando en la matriz.
        foreach (KeyValuePair<string, Geometry> geometryKeyVal in geometries) {
            // Buscar en la matriz.
            foreach (string columKey in columKeys) {
                // Matrix layout: rows are geometry ids and columns are composition ids. If several
                // columns are marked, the last one wins.
                string charContent = MatrixParserCSV.Instance.getValue(geometryKeyVal.Value.id, columKey).Trim();
                if (charContent.Equals("x")) {
                    geometryKeyVal.Value.geoComposition = getCompositionByID(columKey.Trim());
                }
            }
        }
    }

    private static void associateFaces(string geoFacesFile) {
        MatrixParserCSV.Instance.file = geoFacesFile;
        // Obtenemos todas las keys para luego pedir un arreglo de datos
        List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

        foreach (string rowKey in rowsKey) {
            List<string> columnValues = MatrixParserCSV.Instance.getValuesFromRow(rowKey.Trim()) as List<string>;
            // Every row key must be a geometry id, or the indexer throws KeyNotFoundException.
            Geometry geometry = geometries[rowKey];
            int i = 1;
            // The column position gives the face name, counted from 1. For example, "B" in the
            // third column sets faceBase = "face3". A later column with the same letter overwrites
            // an earlier one.
            foreach (String columnValue in columnValues) {
                if (columnValue == "F") {
                    geometry.faceGeneral = "face" + i.ToString();
                } else if (columnValue == "B") {
                    geometry.faceBase = "face" + i.ToString();
                } else if (columnValue == "L") {
                    geometry.faceLateral = "face" + i.ToString();
                } else if (columnValue == "M") {
                    geometry.faceLateral2 = "face" + i.ToString();
                }
                ++i;
            }
        }
    }

    /// <summary>
    /// Cachea las caracteristicas excluyentes en un diccionario con llave de caracteristica.
    /// </summary>
    /// <param name="file">Archivo con caracteristicas excluyentes por fila.</param>
	private static void cacheCharacteristicsExclusives(string file){
		MatrixParserCSV.Instance.file = file;
		List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

		foreach (string key in rowsKey) {
			List<string> columValues = MatrixParserCSV.Instance.getValuesFromRow (key.Trim()) as List<string>;
            // Each character of column 0 becomes one excluded characteristic id. For example,
            // "abc" gives ["a","b","c"]. An empty cell creates no group for that key.
            for (string val = columValues[0]; val.Length > 0; val = val.Substring(1)) {
                if (!characteristicGroups.ContainsKey(key)) {
                    characteristicGroups[key] = new List<string>();
                }
                characteristicGroups[key].Add(val[0].ToString());
            }
		}
	}

	private static void cacheTips(string tipsFile){
		MatrixParserCSV.Instance.file = tipsFile;
		List<string> rowsKey = MatrixParserCSV.Instance.getRowsKeys() as List<string>;

		foreach (string key in rowsKey) {
			
			List<string> columValues = MatrixParserCSV.Instance.getValuesFromRow (key.Trim()) as List<string>;

			// The checks use Contains, not a prefix test, and "GEOMETRY_TIPS_" is tested first. A
			// key matching none of them is filed under the text before "_TIPS_". For example,
			// "CUBE_TIPS_3" goes to tipsGeometry["CUBE"].
			if (key.Contains ("GEOMETRY_TIPS_")) {
				tipsGeneral.Add (key);
			} else if (key.Contains ("PRISM_TIPS_")) {
				tipsPrism.Add (key);
			} else if (key.Contains ("REGULAR_TIPS_")) {
				tipsRegular.Add (key);
			} else if (key.Contains ("REVOLUTION_TIPS_")) {
				tipsRevolution.Add (key);
			} else if (key.Contains ("PYRAMID_TIPS_")) {
				tipsPyramid.Add (key);
			} else {
				//geometry
				string[] splited = key.Split (new string[] { "_TIPS_" }, StringSplitOptions.RemoveEmptyEntries);

				if (!tipsGeometry.ContainsKey (splited [0])) {
					tipsGeometry.Add (splited [0], new List<string> ());
				}
				tipsGeometry [splited [0]].Add (key.Trim ());
			}
			//forbid en arabe
			if (columValues[0].Contains("x")) {
				tipsForbidArab.Add (key);
			}
		}
	}


    // SECTION: Funciones principales de carga de datos.
    /// <summary>
    /// Instancia todas las geometrías al iniciar la aplicación, en desactivadas.
    /// </summary>
    private static void instantiateGeometry() {

        // Creates one inactive instance per geometry from Resources/Geometries/<objectName>. Any
        // failure, such as a missing prefab or component, is logged and skipped, and an instance
        // already made is destroyed. As a result,
        // instantiatedGeometry can hold fewer entries than geometries.
        foreach(KeyValuePair<string,Geometry> keyVal in geometries) {
            GameObject go = null;
            try {
                go = UnityEngine.Object.Instantiate(Resources.Load("Geometries/" + keyVal.Value.objectName)) as GameObject;
                go.GetComponent<MonoGeometry>().geometry = GeometryData.getGeometryByID(keyVal.Key);
                if (go.GetComponent<MonoGeometry>().geometry == null) {
                    Debug.LogWarning("la geometria " + go + " no tiene Geometry asiganda");
                }               
                go.SetActive(false);
                instantiatedGeometry.Add(go);
            } catch {
                if (go != null) {
                    UnityEngine.Object.Destroy(go);
                }
                UnityEngine.Debug.LogWarning("No se encuentra la geometria: " + keyVal.Value.objectName);
            }
        }
    }
}
