// Stand-in for NGUI's UIFont, UIDragScrollView and SpringPanel: the game only looks them up (and removes SpringPanel), so they carry no state.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

public class SpringPanel : MonoBehaviour
{
}
