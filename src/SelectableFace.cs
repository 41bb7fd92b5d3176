/*
 * Makes one face mesh of a figure selectable. Setting isSelected swaps its material and reports
 * the face to the MonoGeometry on rootGeometry, which holds the selection list. Start picks which
 * Face entry this object stands for, based on the base, lateral and lateral2 flags. changeCollider
 * swaps the collider mesh between the folded and unfolded shapes.
 */
using UnityEngine;

public class SelectableFace : MonoBehaviour
{
    private bool _isSelected;
    public bool isBase;
    public bool isLateral;
    public bool isLateral2;



    public GameObject rootGeometry;

    public Face face;

    private bool _canBeSelected = true;

    /// <summary>
    /// Setting true is ignored while selection is disabled. The material update and the
    /// notification run on every set, so setting true twice adds the face to the root's list twice.
    /// </summary>
    public bool isSelected
    {
        get
        {
            return this._isSelected;
        }
        set
        {
            if (value == false)
            {
                this._isSelected = value;
            }
            else if (_canBeSelected)
                this._isSelected = value;
            this.changeMaterial();
            this.notifyRootGeometry();
        }
    }

    /// <summary>
    /// Called by MonoGeometry.setCapabilities so that this flag tracks the root's selection
    /// permission.
    /// </summary>
    public void setIsSelectable(bool b)
    {
        _canBeSelected = b;
    }

    /// <summary>
    /// Se encarga de cambiar el mesh collider de la cara. En caso de que la geometria este plegada, 
    /// se usa la malla de colliderFold, sino la de colliderUnfold.
    /// </summary>
    /// <param name="isFolded">Determina si la geometria esta plegada o desplegada</param>
    public void changeCollider(bool isFolded)
    {
        this.gameObject.GetComponent<MeshCollider>().sharedMesh = null;
        if (isFolded)
        {
            Debug.Log("Applying Fold collider");
            // The collider meshes come from children of rootGeometry named "colliderFold" and
            // "colliderUnfold", looked up again on each call.
            this.gameObject.GetComponent<MeshCollider>().sharedMesh = rootGeometry.transform.FindChildByName("colliderFold").gameObject.GetComponent<MeshFilter>().sharedMesh;
        }
        else
        {
            Debug.Log("Applying Unfold collider");
            this.gameObject.GetComponent<MeshCollider>().sharedMesh = rootGeometry.transform.FindChildByName("colliderUnfold").gameObject.GetComponent<MeshFilter>().sharedMesh;
        }
    }

    private void changeMaterial()
    {
        if (this._isSelected == false)
        {
            // Loads the material from Resources each time the state changes.
            GetComponent<Renderer>().material = Resources.Load("Materials/GeometryMaterial") as Material;
        }
        else if (this._isSelected)
        {
            GetComponent<Renderer>().material = Resources.Load("Materials/GeometryMaterial2") as Material;
        }
    }

    private void notifyRootGeometry()
    {
        // While the root blocks selection, deselecting still changes this face's flag and
        // material. The root drops the removeSelectedFace call, so its list keeps the face.
        if (this._isSelected == false)
        {
            this.rootGeometry.GetComponent<MonoGeometry>().removeSelectedFace(face);
        }
        else if (this._isSelected)
        {
            this.rootGeometry.GetComponent<MonoGeometry>().addSelectedFace(face);
        }
    }

    void Start()
    {
        Geometry root = this.rootGeometry.GetComponent<MonoGeometry>().geometry;

        // Flags are checked in the order base, lateral, lateral2, so isBase wins if several are
        // set. Each specific key that is null falls back to faceGeneral.
        if (isBase)
        {
            if (root.faceBase == null)
            {
                face = GeometryData.faces[root.faceGeneral];
            }
            else
            {
                face = GeometryData.faces[root.faceBase];
            }
        }
        else if (isLateral)
        {
            if (root.faceLateral == null)
            {
                face = GeometryData.faces[root.faceGeneral];
            }
            else
            {
                face = GeometryData.faces[root.faceLateral];
            }
        }
        else if (isLateral2)
        {
            if (root.faceLateral2 == null)
            {
                face = GeometryData.faces[root.faceGeneral];
            }
            else
            {
                face = GeometryData.faces[root.faceLateral2];
            }
        }
        else
        {
            face = GeometryData.faces[root.faceGeneral];
        }
        // Writes this object's role flags and owning geometry onto the chosen Face after it has
        // been looked up.
        face.isBase = isBase;
        face.isLateral = isLateral;
        face.isLateral2 = isLateral2;
        face.myGeometry = root;
    }
}
