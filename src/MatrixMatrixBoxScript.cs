/*
 * Holds a 3x3 grid of nine MatrixButtonScript cells, found by name, and passes setup and checking
 * on to each of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatrixMatrixBoxScript : MonoBehaviour {

    [HideInInspector]
    public MatrixButtonScript[] matrixItem;

    
	void Awake () {
        matrixItem = new MatrixButtonScript[9];

        // Child names run from MatrixItem-1 to MatrixItem-9 and are stored at indices 0 to 8.
        for (int i = 1; i < 10; ++i) {
            matrixItem[i - 1] = transform.FindChildByName("MatrixItem-" + i).GetComponent<MatrixButtonScript>();
        }
	}

    public bool CheckCorrectness() {

        bool retBool = true;
        // Every cell is checked even after a failure, so all nine show their result.
        for (int i = 0; i < 9; ++i) {
            if (!matrixItem[i].checkCorrectness()){
                retBool = false;
            }
        }

        //return true if all correct, false otherwise
        return retBool;
    }


    /// <summary>
    /// Adds to the caller's running totals instead of replacing them: seven passing and two failing
    /// cells add 7 to right and 2 to wrong, and the two always sum to 9.
    /// </summary>
    public void CheckCorrectness(ref int right, ref int wrong) {
        int corr = 0, incorr = 0;
        for (int i = 0; i < 9; ++i) {
            if (matrixItem[i].checkCorrectness()) {
                corr++;
            }
            else {
                incorr++;
            }
        }

        right += corr;
        wrong += incorr;
        
    }
    
    public void CheckCorrectnessVoid() {
        for (int i = 0; i < 9; ++i) {
            matrixItem[i].checkCorrectness();
        }
    }


    /// <summary>
    /// Cells past ids.Count get a null id and so become empty; isCorrect needs at least as many
    /// entries as the smaller of ids.Count and 9.
    /// </summary>
    public void SetMatrixItems(List<string> ids, bool[] isCorrect) {
        for (int i = 0; i < 9; ++i) {
            if (i < ids.Count) {
                matrixItem[i].setId(ids[i], isCorrect[i]);
            }
            else {
                matrixItem[i].setId(null, false);
            }
        }
    }
    
}
