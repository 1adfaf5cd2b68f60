using UnityEngine;

/// <summary>
/// Hands out new instances of the prefabs under Resources.
/// </summary>
public class ResourcePool
{
    private static ResourcePool m_instance;
    public static ResourcePool Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ResourcePool();
            }
            return m_instance;
        }
    }

    public GameObject Pop(string path)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path));
    }
}
