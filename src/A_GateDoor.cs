using UnityEngine;

public class A_GateDoor : MonoBehaviour
{
    public Animator _animator;

    public bool _open;
    public AudioSource _as;

    public GameObject FAKE_WALL;

    private void Awake()
    {
        // Syncs _open with the animator's starting Open value once. The triggers below change only
        // the animator.
        _open = _animator.GetBool("Open");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player)) return;

        // Run is set true on entering and on leaving; only Open tells the two apart.
        _animator.SetBool("Run", true);
        _animator.SetBool("Open", true);
        
        PlayAudio();
        
        FAKE_WALL.SetActive(false);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player)) return;
        
        _animator.SetBool("Run", true);
        _animator.SetBool("Open", false);
        
        PlayAudio();
        
        FAKE_WALL.SetActive(true);
    }

    public void PlayAudio()
    {
        _as.Play();
    }
}
