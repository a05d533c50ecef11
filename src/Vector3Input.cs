using UnityEngine;
using TMPro;
using System;

public class Vector3Input : MonoBehaviour {
    [SerializeField] TMP_InputField xField;
    [SerializeField] TMP_InputField yField;
    [SerializeField] TMP_InputField zField;

    Vector3 currentVector3;
    Action<Vector3> setterCallback;

    /// <summary>
    /// Each field writes only its own axis and then reports the whole vector. Text that is not a
    /// number, e.g. an emptied field, counts as 0.
    /// </summary>
    void Start() {
        xField.onEndEdit.AddListener(val => {

            float.TryParse(val, out currentVector3.x);
            UpdateBoundVector();
        });

        yField.onEndEdit.AddListener(val => {

            float.TryParse(val, out currentVector3.y);
            UpdateBoundVector();
        });

        zField.onEndEdit.AddListener(val => {

            float.TryParse(val, out currentVector3.z);
            UpdateBoundVector();
        });
    }

    void UpdateBoundVector() {
        // BindValue must run first, because setterCallback is null until then.
        setterCallback(currentVector3);
    }

    public void BindValue(Vector3 vector3, Action<Vector3> setter) {
        xField.text = vector3.x.ToString();
        yField.text = vector3.y.ToString();
        zField.text = vector3.z.ToString();

        currentVector3 = vector3; 
        setterCallback = setter;
    }
}
