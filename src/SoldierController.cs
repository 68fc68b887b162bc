/*
 * Drives a soldier through three movement states with SimpleSteer components. Start picks an
 * attack range and a staging point targetPos, then seeks toward it. OnEnable registers OnChecking
 * on a named ticked queue, so the state machine runs every _tickLength seconds rather than every
 * frame, and OnDisable removes it. OnChecking switches between approaching, standing to fire and
 * wandering, based on two raycasts on layer 9 and the timeToAttack deadline. On each switch it
 * enables or disables steering behaviours and EnemyAtackController and plays the matching
 * animation on Player.
 */
using UnityEngine;
using TickedPriorityQueue;

public class SoldierController : MonoBehaviour {
    
    public Transform Player;
    private NavMeshPath path;
    
    public Vector3 targetPos = new Vector3(0,0,0); // Nen set tu script spawnObeject
    
    public Vector3 target = new Vector3(0,1.5f,0); // Nen set tu script spawnObeject
    
    /// <summary>
    /// toTarget seeks the staging point, goAndAtack stands still and fires, and wanderAndAtack
    /// moves about with attacking off until the next chance to fire.
    /// </summary>
    private enum GoStatus {
        toTarget = 0,
        goAndAtack = 1,
        wanderAndAtack = 2,
    }
    
    private GoStatus goStatus = GoStatus.toTarget;
    private float RangeAtack = 0;
    private float timeToAttack = 0;
    
    void Start () {
        // Integer Random.Range excludes its maximum, so the range is 5.000 to 7.999 units.
        RangeAtack = Random.Range(5000, 8000) / 1000.0f;
        
        CalculateTargetPos();
        SimpleSteer.Biped b = this.gameObject.GetComponent<SimpleSteer.Biped>();
        b.Speed = 4.5f;
        this.gameObject.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = true;
        this.gameObject.GetComponent<SimpleSteer.SteerSeekAuto>().Target = targetPos; // Huong di qua target
        
        Player.animation.Play("RunAim");
    }
    
    // Update is called once per frame
    void Update () {
    }
    
    void CalculateTargetPos() {
        // The distance is 4 to 9 and the angle is -30 to 29 degrees, since the integer maximum is
        // excluded.
        int distance = Random.Range(4, 10);
        int rotateAngle = Random.Range(-30, 30);
        
        Vector3 dir = this.transform.position;
        // Rotates the soldier's own position about the world Y axis, so targetPos lies 4 to 9
        // units from the world origin on a bearing close to the soldier's.
        dir = Quaternion.Euler(0, rotateAngle, 0) * dir;
        
        targetPos = dir.normalized * distance;
        
        // HOngf nos huong thang
        Vector3 forward = (target - this.transform.position).normalized;
        // Flattening keeps the soldier upright; the vector is normalized again below before it
        // sets the velocity.
        forward.y = 0;
        this.transform.forward = forward;
        
        // Set Velocity
        this.gameObject.GetComponent<SimpleSteer.Biped>().Velocity = forward.normalized * this.gameObject.GetComponent<SimpleSteer.Biped>().Speed;
    }
    
    private TickedObject _tickedObject;
    private UnityTickedQueue _checkingQueue;
    
    [SerializeField]
    private string _queueName= "Checking";
    
    [SerializeField]
    private int _maxQueueProcessedPerUpdate = 20;
    
    [SerializeField]
    private float _tickLength = 0.5f;
    
    /// <summary>
    /// Set to 0 with the StandingFire animation or to 1 with CrouchFireRPG whenever the soldier
    /// switches to firing.
    /// </summary>
    public int fireMode = 0; // 0: bang sung truong; 1: ban rocket.
    void OnEnable() {
        // Each soldier owns one ticked object that calls OnChecking, with a default tick length of
        // 0.5 s.
        _tickedObject = new TickedObject(OnChecking);
        _tickedObject.TickLength = _tickLength;
        
        // Soldiers using the same _queueName share one queue, and the queue processes at most
        // _maxQueueProcessedPerUpdate of them per update.
        _checkingQueue = UnityTickedQueue.GetInstance(_queueName);
        _checkingQueue.Add(_tickedObject);
        _checkingQueue.MaxProcessedPerUpdate = _maxQueueProcessedPerUpdate;
    }
    
    void OnDisable() {
        if(_checkingQueue != null) {
            _checkingQueue.Remove(_tickedObject);
            
        }
    }
    
    void OnChecking(object obj) {
        // Trang Thai Di chuyen Binh Thuong 
        if(goStatus == GoStatus.toTarget) {
            // Nothing changes until the soldier is within RangeAtack of its staging point.
            if((this.transform.position - targetPos).magnitude > RangeAtack) {
                return;
            }

            // Ban tia xuong` duoi` 50f de tranh ban ra ngoai duong` bien`,
            RaycastHit hit;
            Vector3 forward = target - this.transform.position;
            int layerMask = 1 << 9;
            
            Debug.DrawRay(this.transform.position, forward, Color.red);
            // The soldier fires from here only if a layer-9 ray toward target, over its full
            // distance, and a 50-unit ray in the opposite direction both hit nothing; otherwise it
            // starts wandering.
            if(!Physics.Raycast(this.transform.position, forward, out hit, (target - this.transform.position).magnitude, layerMask) &&
               !Physics.Raycast(this.transform.position, -forward, out hit, 50, layerMask)  ) {
            
                goStatus = GoStatus.goAndAtack;
                // The soldier stands and fires for 2 to 4 s before the goAndAtack branch moves it
                // on.
                timeToAttack = Time.time + Random.Range(2000, 4000)/1000.0f;
                
                this.gameObject.GetComponent<SimpleSteer.SteerSeekAuto>().enabled = false;
                this.gameObject.GetComponent<SimpleSteer.Radar>().enabled = false;
                // Play Animation atack
                Vector3 forward2 = (target - this.transform.position).normalized;
                forward2.y = 0;
                this.transform.forward = forward2;
                
                // Zeroing the velocity and turning off seek and radar keep the soldier in place
                // while EnemyAtackController runs.
                this.gameObject.GetComponent<SimpleSteer.Biped>().Velocity = Vector3.zero;
                int rand = Random.Range(0, 4);
                // Random.Range(0, 4) gives 0 to 3, so StandingFire is chosen three times out of
                // four and CrouchFireRPG once.
                if(rand < 3){
                    Player.animation.Play("StandingFire");
                    fireMode = 0;
                }else{
                    Player.animation.Play("CrouchFireRPG");
                    fireMode = 1;
                }
                // Atack
                this.gameObject.GetComponent<EnemyAtackController>().enabled = true;
                
            }
            else {
                
                timeToAttack = Time.time + Random.Range(2000, 4000)/1000.0f;
                goStatus = GoStatus.wanderAndAtack;
                
                this.gameObject.GetComponent<SimpleSteer.SteerWander>().enabled = true;
                this.gameObject.GetComponent<SimpleSteer.SteerTether>().enabled = true;
                Player.animation.Play("RunAim");
                // Wander and tether move the soldier around, contact and radar come back on, and
                // attacking stays off.
                this.gameObject.GetComponent<SimpleSteer.Biped>().Speed = 4.5f;
                
                // Atack
                this.gameObject.GetComponent<EnemyAtackController>().enabled = false;
                this.gameObject.GetComponent<SimpleSteer.SteerContact>().enabled = true;
                this.gameObject.GetComponent<SimpleSteer.Radar>().enabled = true;
            }
        }
        // Trang Thai Tiep Can Muc Tieu
        else
        if(goStatus == GoStatus.goAndAtack) {
            // When the firing time runs out, the soldier goes back to wandering for 3 to 5 s.
            if(Time.time > timeToAttack) {
                timeToAttack = Time.time + Random.Range(3000, 5000)/1000.0f;
                goStatus = GoStatus.wanderAndAtack;
                
                this.gameObject.GetComponent<SimpleSteer.SteerWander>().enabled = true;
                this.gameObject.GetComponent<SimpleSteer.SteerTether>().enabled = true;
                Player.animation.Play("RunAim");
                this.gameObject.GetComponent<SimpleSteer.Biped>().Velocity = this.transform.forward * 4.5f;
                // A sideways push of three times MaxForce to the left or right, chosen with equal
                // odds, breaks the soldier away from its firing spot.
                int rand = Random.Range(0, 2);
                if(rand == 0) {
                    this.gameObject.GetComponent<SimpleSteer.Biped>().SteeringForce = 3f * this.transform.right * GetComponent<SimpleSteer.Biped>().MaxForce;
                }
                else {
                    this.gameObject.GetComponent<SimpleSteer.Biped>().SteeringForce = -3f * this.transform.right * GetComponent<SimpleSteer.Biped>().MaxForce;
                }
                this.gameObject.GetComponent<SimpleSteer.Biped>().Speed = 4.5f;
                // Atack
                this.gameObject.GetComponent<EnemyAtackController>().enabled = false;
                this.gameObject.GetComponent<SimpleSteer.SteerContact>().enabled = true;
                this.gameObject.GetComponent<SimpleSteer.Radar>().enabled = true;
            }
            
        }
        
        else
        // Trang thai vua di chuyen vua' ban
        if(goStatus == GoStatus.wanderAndAtack) {
            //// Ban tia xuong` duoi` 50f de tranh ban ra ngoai duong` bien`,
            RaycastHit hit;
            Vector3 forward = target - this.transform.position;
            int layerMask = 1 << 9;
            Debug.DrawRay(this.transform.position, forward, Color.red);
            // Firing resumes only when both rays are clear and the wander deadline has passed, so
            // a clear line of sight alone is not enough.
            if(!Physics.Raycast(this.transform.position, forward, out hit, (target - this.transform.position).magnitude, layerMask) &&
               !Physics.Raycast(this.transform.position, -forward, out hit, 50, layerMask)  &&
               Time.time > timeToAttack) {
                goStatus = GoStatus.goAndAtack;
                timeToAttack = Time.time + Random.Range(2000, 4000)/1000.0f;
                this.gameObject.GetComponent<SimpleSteer.Radar>().enabled = false;
                // Play Animation atack
                Vector3 forward2 = (target - this.transform.position).normalized;
                forward2.y = 0;
                this.transform.forward = forward2;
                
                this.gameObject.GetComponent<SimpleSteer.Biped>().Velocity = Vector3.zero;
                int rand = Random.Range(0, 4);
                if(rand < 3) {
                    Player.animation.Play("StandingFire"); 
                    fireMode = 0;
                }else{
                    Player.animation.Play("CrouchFireRPG");
                    fireMode = 1;
                }
                // Atack
                this.gameObject.GetComponent<EnemyAtackController>().enabled = true;
                
                // Contact steering is turned off while firing, as well as radar.
                this.gameObject.GetComponent<SimpleSteer.SteerContact>().enabled = false;
            } 
        }
    }
    
    /// <summary>
    /// When a path is set, this marks each corner after the first with a wire sphere and draws the
    /// segments in green, with the last segment in red.
    /// </summary>
    void OnDrawGizmos () {
        if(path != null) {
            int c = path.corners.Length; 
            for(var i = 1; i < c; ++i) {
                if(i < c - 1){		
                    Gizmos.DrawWireSphere(path.corners[i], 0.5f);
                    Debug.DrawLine(path.corners[i - 1], path.corners[i], Color.green);
                }
                else {
                    Gizmos.DrawWireSphere(path.corners[i], 0.5f);
                    Debug.DrawLine(path.corners[i - 1], path.corners[i], Color.red);
                }
                
            }
        }
    }
}
