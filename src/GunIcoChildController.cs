/*
 * Stores a reference to its own Transform in a private field when Start runs.
 */
using UnityEngine;

public class GunIcoChildController : MonoBehaviour
    {
        private Transform cashTransform;

        private void Start()
        {
            cashTransform = transform;
        }

        private void Update()
        {

        }
    }
