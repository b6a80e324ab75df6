using UnityEngine;

public class SceneLoader
{
}
