/*
 * Shows the remaining shield charges as child objects, and a fading ring while a hit is being
 * blocked. OnColliderd spends one charge, starts a five-second guard and shows one child per
 * remaining charge. Update counts the guard time and fades the ring's alpha from 1 to 0 over it.
 * It hides the parent object once no charges remain and the guard has ended.
 */
using UnityEngine;
/// <summary>
/// 抵挡炸弹的次数弹出的盾牌
/// </summary>
public class ShieldBar : MonoBehaviour {

    //将currentShieldValue 以及isGuard 暴露，使其可以在炸弹的脚本中用
    public int currentShieldValue;		//当前盾的值
    private int maxShieldValue = 4;     //最大盾值
    public Transform Shield_Transform;  //一个圈的特效
    private float elapsedTime = 0;
    private float timeOfDuration = 5f;  //特效的持续时间
    public bool isGuard = false;             //指示当前是否抵挡

    public Transform[] shields = new Transform[4];

	// Use this for initialization
	void Start () {

        currentShieldValue = maxShieldValue;
        // Rebuilt from the children, replacing the four inspector slots; OnColliderd indexes the
        // first maxShieldValue entries, so at least four children are needed.
        shields = new Transform[transform.childCount];

        for (int i = 0; i < shields.Length; i++)
            shields[i] = this.transform.GetChild(i);
	}
	
	// Update is called once per frame
	void Update () {
        if (currentShieldValue <= 0 && isGuard == false)
            transform.parent.gameObject.SetActive(false);
            

        if (isGuard)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= timeOfDuration)
                isGuard = false;
        }


        Shield_Transform.gameObject.SetActive(isGuard);

        Color mycolor = Shield_Transform.GetComponent<Renderer>().material.color;

        // Alpha is the share of guard time left: 2.5 seconds into 5 gives 0.5.
        Shield_Transform.GetComponent<Renderer>().material.color = new Color(mycolor.r, mycolor.g, mycolor.b, (timeOfDuration - elapsedTime) / timeOfDuration);
	}


    public void OnColliderd()
    {
        // A hit during the guard costs no charge.
        if (isGuard == true)
            return;

        // With no charges left the guard is not restarted.
        if (currentShieldValue > 0)
        {
            currentShieldValue -= 1;
            isGuard = true;
            elapsedTime = 0f;
        }
        for (int i = 0; i < maxShieldValue; i++)
        {
            if (i < currentShieldValue)
            {
                shields[i].gameObject.SetActive(true);
            }
            else
                shields[i].gameObject.SetActive(false);
        }
    }
}
