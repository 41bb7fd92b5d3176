/*
 * Drives one 3D figure in the geometry viewer. It tracks which faces are selected and plays the
 * "desplegar" clip forwards or backwards to unfold or fold the figure. Each frame, Update eases
 * rotation, position and scale towards the targets recorded by rotateTowards, moveTowards and
 * scaleTowards. unfold raises OnAnimationBeginTrigger and turns off rotation and face selection.
 * Once the clip stops, Update raises OnAnimationFinishTrigger, which turns them back on through
 * setCapabilities. SelectableFace children report their selections here, and resetGeometry clears
 * all of this and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonoGeometry : MonoBehaviour 
{
    public Geometry geometry;
    public bool isAnimated;
    public GameObject center;

    /// <summary>
    /// Parameterless callbacks. Each call site checks for null, so an unsubscribed delegate is
    /// skipped.
    /// </summary>
    public delegate void onAnimationBegin();
    public delegate void onAnimationFinish();
    public delegate void onFaceSelect();
    public delegate void onFaceUnselect();
    public delegate void onResetGeometry();

    public onFaceSelect   OnFaceSelect;
    public onFaceUnselect OnFaceUnselect;

    public onAnimationBegin  OnAnimationBeginTrigger;
    public onAnimationFinish OnAnimationFinishTrigger;
    public onResetGeometry OnResetGeometryTrigger;

    public GameObject roundFace;

    /// <summary>
    /// Holds the target state and flips as soon as unfold starts. isFolded() additionally requires
    /// that no animation is running.
    /// </summary>
    private bool _isFolded = true;

    private Animation  animationController;
    /// <summary>
    /// True from the start of unfold until Update sees the clip stop. While it is true, further
    /// unfold calls are ignored.
    /// </summary>
    private bool       _isFolding;

    /// <summary>
    /// Maximum degrees per second passed to Quaternion.RotateTowards.
    /// </summary>
    private float      _rotationSpeed = 130;
    private bool       _isRotatingTowards = false;

    /// <summary>
    /// Maximum units per second passed to Vector3.MoveTowards.
    /// </summary>
    private float      _movingSpeed = 75;
    private bool       _isMovingTowards = false;

    public Quaternion  _origQuatRot;      // Quaternion de rotacion original
    private Quaternion _currentQuatRot;   // Quaternion de rotacion actual
    private Quaternion _desiredQuatRot;   // Quaternion de rotacion a obtener

    public Vector3     _origPos;          // Posicion del centro original
    private Vector3    _currentPos;       // Posicion del centro actual
    private Vector3    _desiredPos;       // Posicion del centro a obtener

    public Vector3     _origScale;        // Escala del objeto original
    private Vector3    _currentScale;     // Escala del objeto actual
    private Vector3    _desiredScale;     // Escala del objeto a obtener
    /// <summary>
    /// Used as a per-frame Slerp fraction rather than a fixed rate. At 60 fps, 5 * 0.0167 ≈ 0.083,
    /// so each frame covers about 8% of the remaining scale difference and slows near the end.
    /// </summary>
    private float      _scaleSpeed = 5;
    private bool       _isScaling = false;

    private bool       _canRotate;        // Tiene permiso para rotar?
    private bool       _canScale;         // Tiene permiso para escalar?
    private Vector3    _centerBeforeScale = new Vector3(0.0f, 0.0f, 0.0f); // Sirve para calcular el centro antes de una escala determinada
    private Vector3    _centerOffsetAfterScale = new Vector3(0.0f, 0.0f, 0.0f); // Sirve para calcular el desplazamiento del centro despues de una escala determinada

    public  bool       isBeingAnimated = false;    // Determina si esta siendo animada una figura. Sirve para determinar si el estado de una figura (plegada o desplegada) es el verdadero.
    private bool       _canSelectFaces = true;     // Determina si se puede selecionar caras
    /// <summary>
    /// Can hold the same Face several times, because addSelectedFace never checks for duplicates.
    /// </summary>
    private List<Face> _selectedFaces = new List<Face>();   // Lista de caras seleccionadas

    private void Awake()
    {
        animationController = this.gameObject.GetComponent<Animation>();
        // Destroying only the renderer leaves the center as an invisible pivot. Its transform is
        // still read by getCenterPos and the center-based moves.
        Destroy(center.GetComponent<MeshRenderer>());
        // These internal handlers are registered first, so they run before any subscriber added
        // later. For example, isBeingAnimated is already false when outside finish handlers run.
        OnAnimationFinishTrigger += new onAnimationFinish(onAnimationFinishMethod);
        OnAnimationBeginTrigger += new onAnimationBegin(onAnimationBeginMethod);
    }

    private void onAnimationFinishMethod()
    {
        isBeingAnimated = false;
        setCapabilities(true, true, true);
    }

    private void onAnimationBeginMethod()
    {
        isBeingAnimated = true;
    }

    private void Update()
    {
        // Movimiento de rotacion, posicion y escala en los casos a los que se le haya indicado rotar, mover o escalar
        if (_isRotatingTowards)
        {
            _currentQuatRot = this.transform.rotation;
            this.transform.rotation = Quaternion.RotateTowards(_currentQuatRot, _desiredQuatRot, Time.deltaTime * _rotationSpeed);

            // The comparison uses the rotation from before this frame's step. Rotation stops once
            // the squared Euler difference is at most 0.04 (0.2 degrees on a single axis), then
            // snaps exactly to the target.
            if (Mathf.Abs(Vector3.SqrMagnitude(_desiredQuatRot.eulerAngles - _currentQuatRot.eulerAngles)) <= 0.04f)
            {
                _isRotatingTowards = false;
                this.transform.rotation = _desiredQuatRot;
            }
        }
        
        if (_isMovingTowards)
        {
            _currentPos = this.transform.position;
            this.transform.position = Vector3.MoveTowards(_currentPos, _desiredPos, Time.deltaTime * _movingSpeed);
            
            // Stops once the pre-step position is within 0.5 units (0.25 squared). No final snap
            // is made here, unlike rotation.
            if (Mathf.Abs(Vector3.SqrMagnitude(_desiredPos - _currentPos)) <= 0.25f)
            {
                _isMovingTowards = false;
            }
        }

        if (_isScaling)
        {
            _currentScale = this.transform.localScale;
            this.transform.localScale = Vector3.Slerp(_currentScale, _desiredScale, Time.deltaTime * _scaleSpeed);

            // Stops once the pre-step scale is within 0.1 of the target (0.01 squared), without
            // snapping to it.
            if(Mathf.Abs(Vector3.SqrMagnitude(_desiredScale - _currentScale)) <= 0.01f)
            {
                _isScaling = false;
            }
        }

        
        
        // Movimiento de desplegar o plegar una figura animada
        if (_isFolding)
        {
            // Polls every frame until "desplegar" stops in either direction. It then calls
            // updateLines(false), pairing with the updateLines(true) call in unfold.
            if (!animationController.IsPlaying("desplegar"))
            {
                this.gameObject.GetComponent<LineDrawer>().updateLines(false);
                _isFolding = false;

                if (OnAnimationFinishTrigger != null){
                    OnAnimationFinishTrigger();
                }
            }
        }
    }

    /// <summary>
    /// Rotation is granted only outside AR, when requested, and while isFolded() is true.
    /// onAnimationFinishMethod clears isBeingAnimated before calling this, so after an unfold
    /// finishes rotation stays off, and after a fold it comes back. Scaling is set false whatever
    /// is passed. The selection flag is pushed to every SelectableFace child, including inactive
    /// ones.
    /// </summary>
    public void setCapabilities(bool canRotate, bool canScale, bool canSelectFaces)
    {
        if (!AppPlayerPrefs.AR && canRotate && isFolded())
        {
            _canRotate = true;
        }
        else
        {
            _canRotate = false;
        }

        _canScale = false;

        _canSelectFaces = canSelectFaces;
        SelectableFace[] selectableFaces = this.gameObject.GetComponentsInChildren<SelectableFace>(true);
        foreach (SelectableFace f in selectableFaces)
        {
            f.setIsSelectable(canSelectFaces);
        }
    }

    /// <summary>
    /// Returns the live list, so any change a caller makes alters the selection itself.
    /// </summary>
    public List<Face> getSelectedFaces()
    {
        return _selectedFaces;
    }

    /// <summary>
    /// Counts repeats of each face. For example, a selection of [A, B, A] gives {A: 2, B: 1}, and
    /// an empty selection gives an empty dictionary.
    /// </summary>
    public Dictionary<Face, int> getSelectedFacesCollapsed()
    {
        Dictionary<Face, int> facesCollapsed = new Dictionary<Face, int>();
        foreach (Face f in _selectedFaces)
        {
            if (facesCollapsed.ContainsKey(f))
            {
                facesCollapsed[f]++;
            }
            else
            {
                facesCollapsed.Add(f, 1);
            }
        }
        return facesCollapsed;
    }

    public bool isFolded()
    {
        return (_isFolded && !isBeingAnimated);
    }

    public bool isFolding()
    {
        return _isFolding;
    }

    /// <summary>
    /// A null face is logged and ignored. While selection is disabled the call is dropped and
    /// OnFaceSelect does not fire.
    /// </summary>
    public void addSelectedFace(Face f)
    {
        if (f == null)
        {
            Debug.LogError("Can't add a selected face because it is null.");
            return;
        }

        if(_canSelectFaces)
        {
            _selectedFaces.Add(f);
            if (OnFaceSelect != null)
                OnFaceSelect();
        }
    }

    /// <summary>
    /// List.Remove drops only the first match, so a face added twice needs two removals. A null
    /// face returns silently.
    /// </summary>
    public void removeSelectedFace(Face f)
    {
        if (f == null)
        {
            return;
        }

        if(_canSelectFaces)
        {
            _selectedFaces.Remove(f);
            if (OnFaceUnselect != null)
                OnFaceUnselect();
        }
    }

    /// <summary>
    /// Toggles the fold state. It does nothing for a non-animated figure or while a previous fold
    /// or unfold is still playing.
    /// </summary>
    public void unfold()
    {
        if (isAnimated && !_isFolding)
        {
            if (OnAnimationBeginTrigger != null)
                OnAnimationBeginTrigger();

            setCapabilities(false, false, false);

            if (_isFolded)
            {
                // Runs the clip from normalizedTime 0 at speed 1. The other branch runs it from 1
                // at speed -1, which plays the same clip in reverse.
                animationController["desplegar"].normalizedTime = 0.0f;
                animationController["desplegar"].speed = 1.0f;
                animationController.Play();
                _isFolded = false;

                // Outside AR the figure is eased into view. In AR it is reset at once to identity
                // rotation and zero local position under its parent.
                if (!AppPlayerPrefs.AR)
                {
                    adjustUnfoldedFigureToView();
                }
                else
                {
                   this.gameObject.transform.rotation = Quaternion.identity;
                   this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                }

                if(roundFace != null)
                {
                    // Swaps the round face's collider mesh to match the new value of _isFolded.
                    roundFace.GetComponent<SelectableFace>().changeCollider(_isFolded);
                }
            }
            else
            {
                animationController["desplegar"].normalizedTime = 1.0f;
                animationController["desplegar"].speed = -1.0f;
                animationController.Play();
                _isFolded = true;

                if (!AppPlayerPrefs.AR)
                {
                    adjustToOrigPosition();
                }

                if(roundFace != null)
                {
                    roundFace.GetComponent<SelectableFace>().changeCollider(_isFolded);
                }
            }

            _isFolding = true;
            this.gameObject.GetComponent<LineDrawer>().updateLines(true);
        }
    }

    /// <summary>
    /// Records the pose that adjustToOrigPosition and resetGeometry later use as their targets.
    /// </summary>
    public void setOrigSettings(Vector3 pos, Vector3 scale, Quaternion rot)
    {
        _origPos = pos;
        _origScale = scale;
        _origQuatRot = rot;
    }

    public Vector3 getCenterPos()
    {
        return center.transform.position;
    }

    public GameObject getCenterObject()
    {
        return this.center;
    }

    
     /// <summary>
     /// Only records the target; Update does the actual motion over the following frames. A new
     /// call replaces any target still in progress.
     /// </summary>
     public void moveTowards(Vector3 pos)
     {
        _isMovingTowards = true;
        _desiredPos = pos;
     }

     public void rotateTowards(Quaternion rot)
     {
        _isRotatingTowards = true;
        _desiredQuatRot = rot;
     }

    public void scaleTowards(Vector3 scale)
     {
        _isScaling = true;
        _desiredScale = scale;
     }
    
     /// <summary>
     /// Shifts x left by canvas width * 24 / 300 (a width of 1200 gives 96) before easing rotation,
     /// position and scale back to the stored originals.
     /// </summary>
     public void adjustToOrigPosition()
     {
        Vector3 adjustedPos = _origPos;
        adjustedPos.x -= Mathf.Abs((VisorActivity.instance.GetCanvasWidth() * 24) / 300);

        this.rotateTowards(_origQuatRot);
        this.moveTowards(adjustedPos);
        this.scaleTowards(_origScale);
     }

     /// <summary>
     /// Turns the figure to Euler (90, 180, 0) and targets the camera's x and y at z = 315. x gets
     /// the same canvas offset added and is then negated, so camera x 0 with width 1200 gives -96.
     /// The target scale comes from the first name fragment that matches, in the order checked. A
     /// name that matches none leaves the scale target unchanged.
     /// </summary>
     public void adjustUnfoldedFigureToView()
     {
        this.rotateTowards(Quaternion.Euler(90.0f, 180, 0.0f));
        
        Vector3 adjustedPos = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 315);
        adjustedPos.x += Mathf.Abs((VisorActivity.instance.GetCanvasWidth() * 24) / 300);
        adjustedPos.x *= -1;
        
        if(this.transform.parent != null)
        {
            Debug.Log("aaaaaaaaaaaaaaa:" + this.transform.parent.localScale.ToString());
        }

        Debug.Log("adjustUnfoldedFigureToView transform: " + this.transform.localScale.ToString());
    
        this.moveTowards(adjustedPos);
        if(this.gameObject.name.Contains("prism"))
        {
            this.scaleTowards(new Vector3(25, 25, 25));
        }
        else if(this.gameObject.name.Contains("pyramid"))
        {
            this.scaleTowards(new Vector3(35, 35, 35));
        }
        else if(this.gameObject.name.Contains("tetrahedron"))
        {
            this.scaleTowards(new Vector3(35, 35, 35));
        }
        else if(this.gameObject.name.Contains("hexahedron"))
        {
            this.scaleTowards(new Vector3(22, 22, 22));
        }
        else if(this.gameObject.name.Contains("octahedron"))
        {
            this.scaleTowards(new Vector3(27, 27, 27));
        }
        else if(this.gameObject.name.Contains("dodecahedron"))
        {
            this.scaleTowards(new Vector3(22, 22, 22));
        }
        else if(this.gameObject.name.Contains("icosahedron"))
        {
            this.scaleTowards(new Vector3(21, 21, 21));
        }
        else if(this.gameObject.name.Contains("cylinder"))
        {
            this.scaleTowards(new Vector3(21, 21, 21));
        }
        else if (this.gameObject.name.Contains("cone"))
        {
            this.scaleTowards(new Vector3(25, 25, 25));
        }
     }

     public void centerToPoint(Vector3 point)
     {
         // El eje 'z' siempre se mantiene fijo, por eso se lo asigna igual a "this.transform.position.z"
         Vector3 newPos = new Vector3(point.x, point.y, this.transform.position.z);
         // Moves the whole figure by the offset between the point and the center child, so the
         // center ends at the point's x and y.
         Vector3 diference = newPos - center.transform.position;
         this.gameObject.transform.position += diference;
     }

     public void rotateFromCenter(Vector3 axis, float angle)
     {
        if(this._canRotate)
        {
            // Pivots around the center child's position rather than the figure's own origin. The
            // call is ignored unless setCapabilities granted rotation.
            this.transform.RotateAround(this.getCenterPos(), axis, angle);
        }
     }

     public void scaleFromCenter(Vector3 scale)
     {
         // Keeps the center in place while scaling. It measures how far the center moved after the
         // new localScale was applied, then shifts the figure back by that amount.
         if (this._canScale)
         {
             _centerBeforeScale = center.transform.position;

             this.gameObject.transform.localScale = scale;

             _centerOffsetAfterScale = center.transform.position - _centerBeforeScale;

             this.transform.position -= _centerOffsetAfterScale;
         }
     }

     public void moveFromCenter(Vector3 pos)
     {
         // Works like centerToPoint but includes z, so the center object ends exactly at pos.
         Vector3 diference = pos - center.transform.position;
         this.gameObject.transform.position += diference;
     }

     public void resetGeometry()
     {
         if (this.isAnimated)
         {
             // Samples time 0 of the clip to put the figure back in its first frame at once.
             this.gameObject.SampleAnimation(animationController.clip, 0);
             _isFolded = true;
         }

         // The list is cleared before the faces are deselected. Each isSelected = false then calls
         // removeSelectedFace on an empty list, which has no effect.
         _selectedFaces.Clear();
         SelectableFace[] selectableFaces = this.GetComponentsInChildren<SelectableFace>(true);

         foreach (SelectableFace selectableFace in selectableFaces)
         {
             selectableFace.isSelected = false;
         }
         // Moving and rotating stop here. The targets are reset to the originals but are not
         // replayed, because the object is deactivated at the end.
         _isMovingTowards = false;
         _isRotatingTowards = false;
         _desiredPos = _origPos;
         _desiredQuatRot = _origQuatRot;
         _desiredScale = _origScale;
         GeometryVisorActivity.instance.DettachGeometry();
         if (OnResetGeometryTrigger != null)
             OnResetGeometryTrigger();
         // Deactivated last, after the reset trigger has run. Update stops running while the
         // object is inactive.
         this.gameObject.SetActive(false);
     }

     public void showChild()
     {
         // The true argument also includes inactive children. Only the renderers' enabled flags
         // change; colliders are left as they are.
         Renderer[] childrenRenderer = this.GetComponentsInChildren<Renderer>(true);
         foreach (Renderer child in childrenRenderer)
         {
             child.enabled = true;
         }
     }

     public void hideChild()
     {
         Renderer[] childrenRenderer = this.GetComponentsInChildren<Renderer>(true);
         foreach (Renderer child in childrenRenderer)
         {
             child.enabled = false;
         }
     }
}
