using UnityEngine;

/// <summary>
/// 角色基类
/// </summary>
public class AttackBase : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
