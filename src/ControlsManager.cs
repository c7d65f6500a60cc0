using UnityEngine;

// Enables or disables controls based on control type
public class ControlsManager : MonoBehaviour
{
    public static ControlsManager Instance;

    // List of control types.
    // You should select a type of controls in the scene 
    // which uses this manager
    public enum ControlType
    {
        JoystickTouchArea = 0,
        JoystickJoystick,
        Joystick,
        CarControls,
        Platformer
    }

    // Put controls panel
    [SerializeField] private GameObject _rootPanel;
    // This varible is used to determine which controls are used
    // BE SHURE TO USE CORRECT CONTROLS TYPE
    [SerializeField] private ControlType _controlType;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InitializeControls();
    }

    private void InitializeControls()
    {
        // Child order under the root panel must match the ControlType values, because the child
        // whose index equals the selected value is the only one left active.
        for (int i = 0; i < _rootPanel.transform.childCount; i++)
        {
            GameObject child = _rootPanel.transform.GetChild(i).gameObject;
            child.SetActive(i == (int)_controlType);
        }
    }
}
