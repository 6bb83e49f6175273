/*
 * Each frame, draws a debug ray from four units above this object toward the player, scaled by
 * distance, and logs an angle value. The player and GameManager are looked up by name in Start.
 */
using UnityEngine;


public class RaycastEnemy : MonoBehaviour
{
    public LayerMask layerMaskInteract;
    public Color RayGizmoColor;
    [Header("Raycast")]
    public float distance = 2f;
    private RaycastHit hit;
    private GameObject Player;
    private GameManager m_Gm;

    void Start()
    {
        Player = GameObject.Find("Player");
        m_Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 playerLoc = transform.parent.position;
        // The direction runs from the raised origin to the player, so with distance 2 the drawn
        // ray is twice the gap to the player.
        Vector3 playerForward = this.Player.transform.position - (this.transform.position + new Vector3(0, 4, 0));
        float rotation = Vector3.Angle(Player.transform.position, this.transform.position);
        Debug.Log("rotation \t\t1 = " + rotation);
        Debug.DrawRay(this.transform.position + new Vector3(0, 4, 0), (playerForward * distance), RayGizmoColor);
    }
}
