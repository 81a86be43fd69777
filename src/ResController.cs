/*
 * On wake, after the base setup, asks the game manager to play the telescope, level-up and smoke
 * effect prefabs under the container.
 */
using UnityEngine;

public class ResController : SSController
{
    [SerializeField]
    private Transform m_Container;

    [SerializeField]
    private GameObject m_LevelUpEffectPrefab;

    [SerializeField]
    private GameObject m_TelescopeEffectPrefab;

    [SerializeField]
    private GameObject m_SmokeEffectPrefab;

    private bool m_FirstUpdate;

    public override void Awake()
    {
		base.Awake();

        // With no GameManager instance present, no effects are played at all.
        if (GameManager.Instance != null)
		{
            GameManager.Instance.PlayEffect(m_TelescopeEffectPrefab, m_Container, 2.0f);
            GameManager.Instance.PlayEffect(m_LevelUpEffectPrefab, m_Container, 0.3f);
            GameManager.Instance.PlayEffect(m_SmokeEffectPrefab, m_Container, 0.3f);
        }
    }
}
