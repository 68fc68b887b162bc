/*
 * Periodically sweeps a sphere around the owner for colliders on chosen layers and sorts what it
 * finds into vehicles, walls and other obstacles for steering behaviours to read. Enabling the
 * component registers a ticked callback on a named shared queue. Each tick calls Detect, then
 * FilterDetected, then raises OnDetected. Lookups from collider instance id to BaseGameEntity are
 * cached in a static dictionary shared by every Radar. The list properties drop destroyed entries
 * on each read, so callers see the last tick's result minus anything destroyed since.
 */
using System;
using System.Collections.Generic;
using TickedPriorityQueue;
using UnityEngine;

namespace SimpleSteer
{
    public class Radar : MonoBehaviour
    {
        /// <summary>
        /// Wraps OnUpdateRadar for the ticked queue; a new one is created on each enable and
        /// removed from the queue on disable.
        /// </summary>
        private TickedObject _tickedObject;

        [SerializeField]
        private string _queueName = "Radar";
        [SerializeField]
        private int _maxQueueProcessedPerUpdate = 20;
        [SerializeField]
        private float _tickLength = 0.5f;
        [SerializeField]
        private float _detectionRadius = 5f;
        private UnityTickedQueue _steeringQueue;
        [SerializeField]
        private int _preAllocateSize = 30;

        private Transform _transform;
        public Transform checkBox;
        /// <summary>
        /// Static, so one cache serves every Radar: maps a collider's instance id to the
        /// BaseGameEntity on its GameObject, or to null when it has none.
        /// </summary>
        private static IDictionary<int, BaseGameEntity> _cachedDetectableObjects = new SortedDictionary<int, BaseGameEntity>();
        [SerializeField]
        private LayerMask _layersChecked;
        private float angleDetection;
        private float angleDelta = 1f;
        private Vector3 rayDetection;
        /// <summary>
        /// Result of the latest Detect call; null until the first tick runs.
        /// </summary>
        private Collider[] _detectedColliders;
        private List<BaseGameEntity> _detectedObjects;
        private List<Vehicle> _vehicles;
        private List<BaseGameEntity> _obstacles;
        private List<Wall> _walls;

        /// <summary>
        /// Raised after each sweep and filter; it starts as an empty delegate, so invoking it with
        /// no subscribers does nothing.
        /// </summary>
        public System.Action<Radar> OnDetected = (a) => { };

        /* Properties */
        public IEnumerable<Collider> Detected
        {
            get { return _detectedColliders; }
        }

        public float DetectionRadius
        {
            get { return _detectionRadius; }
            set { _detectionRadius = value; }
        }

        public List<BaseGameEntity> Obstacles
        {
            get
            {
                // Removes destroyed entries in place; the index steps back after each removal so
                // the element shifted into slot i is checked too. Unity's overloaded == makes
                // destroyed components compare equal to null.
                for (int i = 0; i < _obstacles.Count; i++)
                {
                    if (_obstacles[i] == null)
                    {
                        _obstacles.RemoveAt(i);
                        i--;
                    }
                }

                return _obstacles;
            }
        }

        public Vehicle Vehicle { get; private set; }

        public List<Vehicle> Vehicles
        {
            get
            {
                // Same in-place purge of destroyed entries as Obstacles.
                for (int i = 0; i < _vehicles.Count; i++)
                {
                    if (_vehicles[i] == null)
                    {
                        _vehicles.RemoveAt(i);
                        i--;
                    }
                }

                return _vehicles;
            }
        }

        public List<Wall> Walls
        {
            get
            {
                for (int i = 0; i < _walls.Count; i++)
                {
                    if (_walls[i] == null)
                    {
                        _walls.RemoveAt(i);
                        i--;
                    }
                }

                return _walls;
            }
        }

        public LayerMask LayersChecked
        {
            get { return _layersChecked; }
            set { _layersChecked = value; }
        }

        public Vector3 Position
        {
            get
            {
                // Uses the Vehicle's own position when one sits on the same GameObject, otherwise
                // the cached transform.
                if (this.Vehicle != null)
                {
                    return this.Vehicle.Pos();
                }
                else
                {
                    return _transform.position;
                }
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        protected virtual void Awake()
        {
            // Null when the GameObject has no Vehicle; Position and FilterDetected both handle
            // that case.
            this.Vehicle = this.GetComponent<Vehicle>();
            _transform = this.transform;
            _vehicles = new List<Vehicle>(_preAllocateSize);
            _obstacles = new List<BaseGameEntity>(_preAllocateSize);
            _walls = new List<Wall>(_preAllocateSize);
            _detectedObjects = new List<BaseGameEntity>(_preAllocateSize * 3);
            rayDetection = Vector3.forward;
            angleDetection = 0f;
        }

        private void OnEnable()
        {
            _tickedObject = new TickedObject(OnUpdateRadar) { TickLength = _tickLength };
            _steeringQueue = UnityTickedQueue.GetInstance(_queueName);
            _steeringQueue.Add(_tickedObject);
            _steeringQueue.MaxProcessedPerUpdate = _maxQueueProcessedPerUpdate;
        }

        private void OnDisable()
        {
            if (_steeringQueue != null)
            {
                _steeringQueue.Remove(_tickedObject);
            }
        }

        protected virtual Collider[] Detect()
        {
            // Virtual so subclasses can change the detection shape; by default returns colliders
            // overlapping a sphere of DetectionRadius at Position on the checked layers.
            return Physics.OverlapSphere(Position, DetectionRadius, _layersChecked);
        }

        private void OnUpdateRadar(object obj)
        {
            _detectedColliders = this.Detect();

            FilterDetected();

            if (OnDetected != null)
            {
                OnDetected(this);
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        protected virtual void FilterDetected()
        {
            // All lists are rebuilt from scratch each tick, so nothing from an earlier sweep
            // carries over.
            _vehicles.Clear();
            _obstacles.Clear();
            _walls.Clear();
            _detectedObjects.Clear();

            for (int i = 0; i < _detectedColliders.Length; i++)
            {
                int instanceId = _detectedColliders[i].GetInstanceID();

                if (!_cachedDetectableObjects.ContainsKey(instanceId))
                {
                    // Stores null as well when the collider has no BaseGameEntity, so repeated
                    // misses skip the GetComponent call.
                    _cachedDetectableObjects[instanceId] = _detectedColliders[i].GetComponent<BaseGameEntity>();
                }

                BaseGameEntity t = _cachedDetectableObjects[instanceId];

                /*
                    Because GetComponent<T> returns UnityEngine.Object, which has overloaded == != operator
                    TLDR: If t is null, skip it.
                */
                if (t != null
                    && t != this.Vehicle
                    && !t.Equals(null)
                    )
                {
                    // Only live entities other than the owning Vehicle reach this list, so a radar
                    // does not report its own vehicle.
                    _detectedObjects.Add(t);
                }
            }

            for (int i = 0; i < _detectedObjects.Count; i++)
            {
                BaseGameEntity g = _detectedObjects[i];
                Vehicle v;
                Wall w;

                // A Vehicle or Wall whose component is disabled falls through to the else branch
                // and is treated as an obstacle.
                if ((v = g as Vehicle) != null
                    && v.enabled
                    )
                {
                    _vehicles.Add(v);
                }
                else if ((w = g as Wall) != null
                    && w.enabled
                    )
                {
                    _walls.Add(w);
                }
                else
                {
                    _obstacles.Add(g);
                }
            }
        }
    }
}
