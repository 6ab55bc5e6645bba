/*
 * Steers the player's role from an on-screen joystick. On wake it picks the head, mid and trail
 * sprites from the saved "useRole" preference. Start finds the joystick, the prop and invincible
 * buttons and the pause button under the sibling "Camera", and hooks the two buttons to
 * RoleFunction. Each frame, unless the role is in stasis, the thumb's offset from its rest
 * position becomes the move direction and the role's up axis turns toward it. RoleFunction does
 * the actual moving and owns the counts that the labels show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    Transform _camera;
    Transform joystick;
    Transform thumb;
    Vector2 thumbOriginal;
    Vector2 thumbOriginalScreenPos;
    RoleFunction roleFunction;
    UISprite joystickSprite;
    UISprite thumbSprite;
    Joystick stick;

    UIEventListener propBtn;
    UIEventListener invincibleBtn;
    UILabel propLabel;
    UILabel invincibleLabel;
    Transform pauseBtn;

    Vector3 mousePos;
    Vector3 propBtnPos;
    Vector3 pauseBtnPos;

    UISprite headSprite;
    UISprite midSprite;
    UISprite trailSprite;

    bool isShieldGetPos;

    private void Awake()
    {
        headSprite = GetComponent<UISprite>();
        midSprite = transform.Find("mid").GetComponent<UISprite>();
        trailSprite = transform.Find("trail").GetComponent<UISprite>();

        // For example, a saved value "abc" gives the sprite names "abc_head", "abc_mid" and
        // "abc_trail".
        string useRole = PlayerPrefs.GetString("useRole");

        headSprite.spriteName = useRole + "_head";
        midSprite.spriteName = useRole + "_mid";
        trailSprite.spriteName = useRole + "_trail";
    }

    // Use this for initialization
    void Start()
    {
        roleFunction = GetComponent<RoleFunction>();

        // The Camera is looked up as a sibling under this object's parent, so the player must sit
        // beside it in the hierarchy.
        _camera = transform.parent.Find("Camera");
        joystick = _camera.Find("joystick");
        thumb = joystick.Find("thumb");
        // The thumb's rest position is captured once; every later direction is measured from it.
        thumbOriginal = thumb.localPosition;

        joystickSprite = joystick.GetComponent<UISprite>();
        thumbSprite = thumb.GetComponent<UISprite>();
        stick = joystick.GetComponent<Joystick>();

        propBtn = _camera.Find("propBtn").GetComponent<UIEventListener>();
        propBtn.onClick += PutProp;
        propLabel = propBtn.transform.Find("propLabel").GetComponent<UILabel>();
        invincibleBtn = _camera.Find("invincibleBtn").GetComponent<UIEventListener>();
        invincibleBtn.onClick += UseInvincible;
        invincibleLabel = invincibleBtn.transform.Find("invincibleLabel").GetComponent<UILabel>();
        pauseBtn = _camera.Find("pauseBtn");
    }
    void UseInvincible(GameObject go)
    {
        // The skill fires only while charges remain; UseInvincibleSkill decrements the count, so
        // the label is refreshed afterwards.
        if (roleFunction.invincibleCount > 0)
        {
            roleFunction.UseInvincibleSkill();
            UpdateInvincibleLabel();
        }
    }

    public void UpdateInvincibleLabel() { invincibleLabel.text = roleFunction.invincibleCount.ToString(); }

    void PutProp(GameObject go)
    {
        if (roleFunction.propCount > 0)
        {
            // The count is decremented here rather than in RoleFunction, then the obstacle is
            // spawned at the trail's position.
            roleFunction.propCount--;
            UpdatePropLabel();
            roleFunction.InsPropObstacle();
        }
    }

    public void UpdatePropLabel() { propLabel.text = roleFunction.propCount.ToString(); }

    // Update is called once per frame
    void Update()
    {
        // Stasis only disables steering; RoleFunction keeps moving the role along its current
        // heading.
        if (roleFunction.isStasis)
            return;

        DirControl();

    }

    void DirControl()
    {
        if (Input.GetMouseButton(0))
        {
            // Button screen positions are computed on the first press and then cached, so later
            // changes to the screen layout do not update them.
            if (!isShieldGetPos) { ShieldBtnPos(); }

            // A press that is both left of and above the shifted pause-button corner is ignored,
            // so tapping pause does not also steer.
            if (Input.mousePosition.x < pauseBtnPos.x)
            {
                if (Input.mousePosition.y > pauseBtnPos.y)
                {
                    return;
                }
            }

            mousePos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);

            // Both points go through the same conversion, so their difference is the thumb's
            // displacement from rest; when the two are equal the thumb is centred and dir keeps
            // its previous value.
            Vector2 curPos = UICamera.currentCamera.WorldToScreenPoint(thumb.localPosition);
            thumbOriginalScreenPos = UICamera.currentCamera.WorldToScreenPoint(thumbOriginal);

            if (curPos == thumbOriginalScreenPos)
                return;

            // For example, a screen offset of (30, 40) gives dir (0.6, 0.8).
            roleFunction.dir = (curPos - thumbOriginalScreenPos).normalized;

            // The blend factor is deltaTime times turnSpeed; with turnSpeed 10 at 60 fps the
            // heading covers about 0.17 of the remaining gap each frame.
            transform.up = Vector2.Lerp(transform.up, roleFunction.dir, Time.deltaTime * roleFunction.turnSpeed);
        }
    }
    void ShieldBtnPos()
    {
        propBtnPos = UICamera.currentCamera.WorldToScreenPoint(propBtn.transform.position);
        propBtnPos += new Vector3(-150f, 150f);

        pauseBtnPos = UICamera.currentCamera.WorldToScreenPoint(pauseBtn.position);
        // Shifting the pause corner 80 right and 80 down enlarges the region in which presses are
        // ignored.
        pauseBtnPos += new Vector3(80f, -80f);

        isShieldGetPos = true;
    }
}
