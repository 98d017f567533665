/*
 * Shows the device's accelerometer as raw, saved and calibrated values in three text fields and
 * drives three sliders from one of those sets. Calibration captures the current reading and builds
 * a rotation that maps it onto (0,0,-1). Each frame, the raw reading is passed through that
 * rotation. Start calibrates once, and Recalibrate repeats it on demand.
 */
using UnityEngine;
using UnityEngine.UI;
public class AccelerometerTest : MonoBehaviour {
    private const int saved = 1;
    private const int raw = 2;
    private const int calibrated = 3;

    private int sliderMode = raw;
    /// <summary>
    /// Multiplier applied only to the z value shown in text and sliders. It is never applied to the
    /// stored readings or the calibration. Invert sets it to -1 or 1.
    /// </summary>
    private int invertZ = 1;
    public Slider x, y, z;
    private Vector3 wantedDeadZone = Vector3.zero;
    public Text t1, t2, t3;
    private Matrix4x4 calibrationMatrix;
    private Vector3 _InputDir;

    public void Recalibrate()
    {
        calibrateAccelerometer();
    }

    public void Invert(bool invert)
    {
        invertZ = invert ? -1 : 1;
    }

    public void setSliderValues(float x, float y, float z)
    {
        this.x.value = x;
        this.y.value = y;
        this.z.value = z;
    }

    public void setSliderMode(int sav1raw2calib3)
    {
        // Matches the constants above: 1 saved, 2 raw, 3 calibrated. Any other value falls to the
        // default case, which shows raw values.
        sliderMode = sav1raw2calib3;
    }

    void calibrateAccelerometer()
    {
        wantedDeadZone = Input.acceleration;
        t1.text = "saved x= " + wantedDeadZone.x + " y= " + wantedDeadZone.y + " z= " + wantedDeadZone.z * invertZ;
        // This rotation takes (0,0,-1) onto the captured reading, so its inverse turns that
        // reading back into (0,0,-1). Example: a saved reading of (0,-1,0) gives a rotation from
        // -Z to -Y, and later readings of (0,-1,0) then come out as (0,0,-1).
        var rotateQuaternion = Quaternion.FromToRotation(new Vector3(0f, 0f, -1f), wantedDeadZone);
        var matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1f, 1f, 1f));
        calibrationMatrix = matrix.inverse;
    }

    Vector3 getAccelerometer(Vector3 accelerator)
    {
        return calibrationMatrix.MultiplyVector(accelerator);
    }

    
    void Update()
    {
        _InputDir = getAccelerometer(Input.acceleration);
        t2.text = "raw x= " + Input.acceleration.x + " y= " + Input.acceleration.y + " z= " + Input.acceleration.z * invertZ;
        t3.text = "calibrated x= " + _InputDir.x + " y= " + _InputDir.y + " z= " + _InputDir.z * invertZ;
        switch (sliderMode)
        {
            case saved:
                {
                    setSliderValues ( wantedDeadZone.x, wantedDeadZone.y, wantedDeadZone.z * invertZ );
                    break;
                }
            case raw:
                {
                    setSliderValues ( Input.acceleration.x, Input.acceleration.y, Input.acceleration.z * invertZ );
                    break;
                }
            case calibrated:
                {
                    setSliderValues ( _InputDir.x, _InputDir.y, _InputDir.z * invertZ );
                    break;
                }
            default:
                {
                    
                    setSliderValues (  Input.acceleration.x, Input.acceleration.y, Input.acceleration.z * invertZ );
                    break;
                }      
        }
    }
    // Use this for initialization
    void Start () {
        calibrateAccelerometer();
    }
  
}
