using UnityEngine;
using System.Collections;

public class FieldCursor : MonoBehaviour
{
    private float t;
    private GameObject Field;
    private bool isInit;
    private GameObject caret;

	// Use this for initialization
    void Awake ()
	{
        t=0;
        Field=gameObject.transform.parent.gameObject;
        StartCoroutine(cor_Init());
	}

    /// <summary>
    /// Polls every 0.2 s until the caret child of the parent field exists.
    /// </summary>
    IEnumerator cor_Init()
    {
        while(caret==null)
        {
            yield return new WaitForSeconds(0.2f);
            caret=Field.transform.FindChild("TextField - caret")?.gameObject;
        }
        isInit=true;
    }

	// Update is called once per frame
	void Update ()
	{
        if(!isInit)return;
        if(!caret.renderer.enabled)return;
        // The phase grows at six radians per second, so the cursor bobs on z with amplitude 2 and
        // a period of about 1.05 s.
        t=t+Time.deltaTime*6;
        transform.localPosition= new Vector3(caret.transform.localPosition.x+4, 0, 2*Mathf.Cos(t));
	}
}
