/// <summary>
/// Registers itself with the master manager and positions a camera rig and its child camera for the
/// running, shooting and brawling views. Running is orthographic, seen from a fixed pose. Shooting
/// and brawling are perspective, with the pose taken from per-lane tables or fields. Each view
/// zeroes the child camera's local pose, so only the rig transform decides the view. A first-person
/// toggle makes Update follow the character every frame. Shake and the rig's named animations are
/// passed through when their components are assigned.
/// </summary>
public class cCameraManager : UnityEngine.MonoBehaviour {
    public enum eCamera {
        RUNNING,
        SHOOTING,
        BRAWLING
    }
    public cCameraShake m_CameraShake;
    public UnityEngine.Camera m_Camera;
    public UnityEngine.Animation m_Animations;
    private bool m_bFirstPerson;
    
    /// <summary>
    /// Indexed by the shooting lane cast to int. The table has five entries, so the lane must be 0
    /// to 4. The rotation table below uses the same order.
    /// </summary>
    public UnityEngine.Vector3[] m_CameraPositionWhenShooting = new UnityEngine.Vector3[] {
        new UnityEngine.Vector3(-13.0f,7.0f,1.5f), //OUTER_LEFT
        new UnityEngine.Vector3(-4.5f,7.0f,1.5f),  //INNER_LEFT
        new UnityEngine.Vector3(2.5f,7.0f,1.5f),  //CENER
        new UnityEngine.Vector3(4.5f,7.0f,1.5f),    //INNER_RIGHT
        new UnityEngine.Vector3(11.0f,7.0f,1.5f)    //OUTER_RIGHT
    };
    public UnityEngine.Vector3[] m_CameraRotationWhenShooting = new UnityEngine.Vector3[] {
        new UnityEngine.Vector3(32.0f,21.0f,1.5f), //OUTER_LEFT
        new UnityEngine.Vector3(32.0f,8.0f,0.0f),  //INNER_LEFT
        new UnityEngine.Vector3(32.0f,355.0f,0.0f),  //CENER
        new UnityEngine.Vector3(32.0f,353.0f,0.0f),    //INNER_RIGHT
        new UnityEngine.Vector3(32.0f,342.0f,0.0f)    //OUTER_RIGHT
    };
    
    public UnityEngine.Vector3 m_CameraPositionWhenBrawling = new UnityEngine.Vector3(0.0f,0.0f,0.0f);
    public UnityEngine.Vector3 m_CameraRotationWhenBrawling = new UnityEngine.Vector3(0.0f,0.0f,0.0f);

    private void Awake() {
        if (cMasterManager.GetInstance() == null) {
            return;
        }
        cMasterManager.GetInstance().m_CameraManager = this;
        // Falls back to a child camera when none is assigned.
        if (m_Camera == null) {
            m_Camera = GetComponentInChildren<UnityEngine.Camera>();
        }
    }

    void Start () {
        if (cMasterManager.GetInstance() == null) {
            return;
        }
        cMasterManager.GetInstance().m_CharacterManager.AttachCamera(true, false);
    }

    /// <summary>
    /// The parameters are passed to Shake in the opposite order, with intensity first and decay
    /// second.
    /// </summary>
    public void ShakeCamera (float decay, float intensity) {
        m_CameraShake.Shake(intensity, decay);
    }
    void Update() {
        if (m_bFirstPerson) {
            // Keeps the rig at a fixed offset from the character and parents it under the
            // character manager if it has been detached.
            transform.position = cMasterManager.GetInstance().m_CharacterManager.m_CharacterController.transform.position + new UnityEngine.Vector3(0, 1.2f, 0.11f);
            if (transform.parent == null) {
                transform.parent = cMasterManager.GetInstance().m_CharacterManager.transform;
            }
        }
    }
    public void ToggleFirstPersonMode () {
        m_bFirstPerson = !m_bFirstPerson;
        if (m_bFirstPerson) {
            GetComponentInChildren<UnityEngine.Camera>().orthographic = false;
            GetComponentInChildren<UnityEngine.Camera>().fieldOfView = 75.0f;
            GetComponentInChildren<UnityEngine.Camera>().nearClipPlane = 0.28f;
            transform.position = new UnityEngine.Vector3(0, 1.2f, 0.11f);
            transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 0);
            
        } else {
            GetComponentInChildren<UnityEngine.Camera>().orthographic = true;
            // An orthographic camera accepts a negative near plane, so objects up to 50 units
            // behind the rig still render.
            GetComponentInChildren<UnityEngine.Camera>().nearClipPlane = -50.0f;
            transform.position = new UnityEngine.Vector3(1.75f, 7.5f, 0);
            transform.localEulerAngles = new UnityEngine.Vector3(40f,345f,0f);
        }
    }

    public bool IsFirstPersonMode () {
        return m_bFirstPerson;
    }

    /// <summary>
    /// Returns without change if no child camera exists. Only the perspective views set the far
    /// plane.
    /// </summary>
    public void SetCameraType (eCamera type) {
        UnityEngine.Camera cam = GetComponentInChildren<UnityEngine.Camera>();
        if(cam == null)
            return;
        switch (type) {
            case eCamera.RUNNING:
                cam.orthographic = true;
                cam.nearClipPlane = -50f;
                cam.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                cam.transform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
                transform.localPosition = new UnityEngine.Vector3(1.75f, 7.5f, 0f);
                transform.localEulerAngles = new UnityEngine.Vector3(40f, 345f, 0f);
                break;
            case eCamera.SHOOTING:
                cam.orthographic = false;
                cam.nearClipPlane = 1f;
                cam.farClipPlane = 100f;
                cam.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                cam.transform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
                // COUNT is only a placeholder and is replaced by the character's lane before it is
                // used as an index.
                cFieldManager.eLane lane = cFieldManager.eLane.COUNT;
                lane = cMasterManager.GetInstance().m_CharacterManager.m_CharacterController.GetLaneForShooting();
                transform.localPosition = m_CameraPositionWhenShooting[(int)lane];
                transform.localEulerAngles = m_CameraRotationWhenShooting[(int)lane];
                break;
            case eCamera.BRAWLING:
                cam.orthographic = false;
                cam.nearClipPlane = 1f;
                cam.farClipPlane = 100f;
                cam.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                cam.transform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
                transform.localPosition = m_CameraPositionWhenBrawling;
                transform.localEulerAngles = m_CameraRotationWhenBrawling;
                break;
        }
    }

    public void PlayCelebrationAnim() {
        if (m_Animations != null) {
            m_Animations.Play("Celebration_Camera_Pan");
        }
    }

    public void PlayMissedAnim() {
        if (m_Animations != null) {
            m_Animations.Play("missed_Camera_Pan");
        }
    }

    public void PlayBrawlIntro() {
        if (m_Animations != null) {
            m_Animations.Play("Brawl_Intro");
        }
    }
}
