/*
 * Flies a prop with a trail from its spawn point onto a target cube over 36 frames, then applies a
 * power flag to that cube. Start moves the prop 10 units toward negative local z, picks a sideways
 * drift direction from the target's quadrant, attaches a trail child and raises GameEngine's
 * FlyingPropsNum. Update lowers that count again, both when the target vanishes and when the
 * flight ends. Because Start reads targetTransform and trailPrefab, both must be assigned before
 * it runs.
 */
using UnityEngine;

public class Props3PowerScript1 : MonoBehaviour {
    private const float speed = 56.0f;
    public Transform targetTransform;
    public GameCube cubeScript;
    public int cubeType;

    public GameObject trailPrefab;

    private UISprite _sprite;
    private int _frames;

    private float _targetX;
    private float _targetY;
    private const int FLY_FRAMES = 36;

    private const float OFFSET_SPEED = 16.0f;

    private float _speedFacter;

    /// <summary>
    /// Passed to DestroyMeBySuperPower when the flight ends.
    /// </summary>
    private bool _checkDestroyTypeWallFlag = false;

    public bool CheckDestroyTypeWallFlag
    {
        get
        {
            return _checkDestroyTypeWallFlag;
        }
        set
        {
            _checkDestroyTypeWallFlag = value;
        }
    }

    private int powerFalg;

    public int PowerFlag
    {
        get
        {
            return powerFalg;
        }
        set
        {
            powerFalg = value;
        }
    }

    /// <summary>
    /// The drift axis set in Start; in every branch exactly one of X and Y is nonzero.
    /// </summary>
    private int offsetDirectionX = 1;
    private int offsetDirectionY = 1;


    private int _output = 1;

    public int Output
    {
        get
        {
            return _output;
        }
        set
        {
            _output = value;
        }
    }
    private Color _bodyColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private Color _trailColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public Color BodyColor
    {
        set
        {
            _bodyColor = value;
        }
    }
    public Color TrailColor
    {
        set
        {
            _trailColor = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        _frames = 0;

        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z - 10.0f);

        Vector3 facter3 = targetTransform.position - this.transform.position;
        // The drift depends on where the target lies. Up-right drifts down, down-right drifts
        // left, up-left drifts right and down-left drifts up, which bends the path into a curve.
        if (facter3.x >= 0 && facter3.y >= 0)
        {
            offsetDirectionX = 0;
            offsetDirectionY = -1;
        }
        else if (facter3.x >= 0 && facter3.y < 0)
        {
            offsetDirectionX = -1;
            offsetDirectionY = 0;
        }
        else if (facter3.x < 0 && facter3.y >= 0)
        {
            offsetDirectionX = 1;
            offsetDirectionY = 0;
        }
        else
        {
            offsetDirectionX = 0;
            offsetDirectionY = 1;
        }

        GameObject gobj3 = Object.Instantiate(trailPrefab) as GameObject;
        gobj3.transform.parent = this.transform;
        gobj3.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The trail sits 2 units behind the prop in local z and tapers in width from 0.03 to
        // 0.001.
        gobj3.transform.localPosition = new Vector3(0.0f, 0.0f, 2.0f);

        TrailRenderer tr3 = gobj3.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
        tr3.startWidth = 0.03f;
        tr3.endWidth = 0.001f;

        GameEngine ge = GameEngine.GetInstance();
        ge.FlyingPropsNum++;

    }

    // Update is called once per frame
    void Update()
    {
        _frames++;
        // A destroyed target cancels the flight, and the counter is still lowered so that it stays
        // balanced with the increment in Start.
        if (targetTransform == null)
        {
            Destroy(this.gameObject);
            GameEngine ge0 = GameEngine.GetInstance();
            ge0.FlyingPropsNum--;
            return;
        }

        if (_frames < FLY_FRAMES)
        {

            // Dividing the remaining gap by the frames left gives even steps that land on the
            // target. At frame 35 the divisor is 1, and since _frames stays below 36 here, the
            // divisor is never zero.
            float doffsetX = (targetTransform.position.x - this.transform.position.x) / (FLY_FRAMES - _frames);
            float doffsetY = (targetTransform.position.y - this.transform.position.y) / (FLY_FRAMES - _frames);

            this.transform.position = new Vector3(this.transform.position.x + doffsetX, this.transform.position.y + doffsetY, this.transform.position.z);
            // The sideways drift scales with the frames left and the frame time, and fades to 16 ×
            // deltaTime on the last moving frame.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x + offsetDirectionX * (FLY_FRAMES - _frames) * OFFSET_SPEED * Time.deltaTime,

                 this.transform.localPosition.y + offsetDirectionY * (FLY_FRAMES - _frames) * OFFSET_SPEED * Time.deltaTime,
                this.transform.localPosition.z);
        }
        else
        {
            this.gameObject.name = "unnamed";
            Destroy(this.gameObject);
            GameEngine ge = GameEngine.GetInstance();
            ge.FlyingPropsNum--;


            if (cubeScript != null)
            {
                cubeScript.DisplaySuperPowerLightAnim();

                // Flags 1, 2, 3 and 6 convert the cube and clear HaveDestroyedByPower, 5 changes
                // nothing, and -2 only increments OutputNum and returns without destroying the
                // cube. Unlike the 60-frame variant, PowerFruitsLiveOneStepFlag is set only for
                // the converting flags.
                switch (powerFalg)
                {
                    case 3:
                        cubeScript.ChangeToPowerCube(3);
                        cubeScript.PowerFruitsLiveOneStepFlag = true;
                        cubeScript.HaveDestroyedByPower = false;
                        break;
                    case 2:
                        cubeScript.ChangeToPowerCube(2);
                        cubeScript.PowerFruitsLiveOneStepFlag = true;
                        cubeScript.HaveDestroyedByPower = false;
                        break;
                    case 1:
                        cubeScript.ChangeToPowerCube(1);
                        cubeScript.PowerFruitsLiveOneStepFlag = true;
                        cubeScript.HaveDestroyedByPower = false;
                        break;
                    case 6:
                        cubeScript.ChangeToPowerCube(6);
                        cubeScript.PowerFruitsLiveOneStepFlag = true;
                        cubeScript.HaveDestroyedByPower = false;
                        break;
                    case 5:
                        break;
                    case -2:
                        cubeScript.OutputNum++;
                        return;
                }

                cubeScript.DestroyMeBySuperPower(CheckDestroyTypeWallFlag);








            }


        }

    }
}
