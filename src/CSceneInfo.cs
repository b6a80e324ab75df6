using UnityEngine;

public class CSceneInfo
{
}
