/*
 * Base for timed guide hints: BeginGuide does nothing here and GuideOffsetTime is zero.
 */
using UnityEngine;

public class COsuGuide : MonoBehaviour
{
    virtual public void BeginGuide()
    { 
    }

    virtual public float GuideOffsetTime { get { return 0; } }
    
    public COsuGuide()
    {
    }
}
