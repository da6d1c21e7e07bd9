using System;
using UnityEngine;

// This script ensures that all clients are able to see the exact same meshes applied to clones.
public class meshManager : MonoBehaviour, IScanVisualSerializer {
    
    /// <summary>
    /// Per-slot mesh choices. Slots sharing an id form a group that gets one index, so their mesh
    /// arrays must be the same length.
    /// </summary>
    [Serializable]
    public class meshes {
        public string name;
        public int id;
        public MeshFilter meshFilter;
        public Mesh[] mesh;
        public Vector3[] forceScale;

        /// <summary>
        /// Runtime state, not inspector data; chosenIndex is the value serializeVisualState writes
        /// out.
        /// </summary>
        internal bool used;
        internal int chosenIndex;
    }

    public meshes[] parts;
    
    /// <summary>
    /// Called on a new clone to pick its meshes.
    /// </summary>
    public void setupClone() {
        updateModels();
    }

    private const byte VERSION = 1;

    /// <summary>
    /// Picks one random index per group. Slot i rolls it, every other slot with the same id gets
    /// the same index and is marked used, so the outer loop skips them later. Example: slots A and
    /// B share id 2 and have three meshes each; if A rolls 1, both show mesh[1].
    /// </summary>
    private void updateModels() {
        for (int i = 0; i < parts.Length; i++) { // For each mesh filter
            if (!parts[i].used) { // Only apply a new mesh if this one hasn't been used yet (We do it this way so we don't override the group's mesh selection that it determines below).
                // An empty mesh array leaves the slot unused and keeps its current mesh.
                if (parts[i].mesh.Length != 0) { // If this mesh filter even has meshes to work with...
                    int randomChoice = UnityEngine.Random.Range(0, parts[i].mesh.Length); // ...determine a random mesh from the mesh array for it to use

                    if (parts[i].meshFilter != null) // Apply the mesh if the mesh filter exists...
                    {
                        parts[i].meshFilter.mesh = parts[i].mesh[randomChoice]; // This works because the number of meshes picked from is the same for all filters that use this script
                        parts[i].chosenIndex = randomChoice;
                    }
                    else { // ...or show us an error to link the mesh filter
                        UnityEngine.Debug.LogError("No mesh filter attached to " + gameObject.name + "'s " + parts[i].name + "! Can't apply random mesh.", gameObject);
                        // Skipping here means the group is not updated, so its other slots roll
                        // their own index when the loop reaches them.
                        continue; // Move onto the next thing in the meshes array
                    }

                    // forceScale may be shorter than mesh. An index past its end, or a zero vector
                    // entry, leaves localScale as it is.
                    if (randomChoice < parts[i].forceScale.Length)
                    {
                        if (parts[i].forceScale[randomChoice] != Vector3.zero)
                            parts[i].meshFilter.transform.localScale = parts[i].forceScale[randomChoice];
                    }

                    parts[i].used = true; // Take note that this mesh has been 'used'. To ensure that groups don't get overridden, and to keep similar meshes the same.

                    for (int j = 0; j < parts.Length; j++) { // Searching for parts to apply the same mesh too
                        if (parts[j].id == parts[i].id) { // Determining group membership here
                            if (i != j) { // Making sure that we don't end up applying this to the same slot
                                // A slot that fails any of these checks keeps its mesh and stays
                                // unused, so it rolls on its own later.
                                if (parts[j].mesh.Length != parts[i].mesh.Length) {
                                    UnityEngine.Debug.LogError("Mesh part [" + parts[j].name + "] shared the same id as part [" + parts[i].name + "] but their mesh arrays are different lengths! Cannot update mesh " + gameObject.name + ".", gameObject);
                                }
                                else if (parts[j].meshFilter == null) {
                                    UnityEngine.Debug.LogError("No mesh filter attached to " + gameObject.name + "'s " + parts[j].name + ". id = (" + j + ")");
                                }
                                else if (parts[j].mesh == null) {
                                    UnityEngine.Debug.LogError("No choice of parts on " + gameObject.name + "'s " + parts[j].name + ". id = (" + j + ")");
                                }
                                else if (parts[j].mesh.Length < randomChoice + 1) {
                                    UnityEngine.Debug.LogError("random choice of parts on " + gameObject.name + "'s " + parts[j].name + ". id = (" + j + ")" + " is out of range of possible choices (" + parts[j].mesh.Length + ")");
                                }
                                else {   
                                    parts[j].meshFilter.mesh = parts[j].mesh[randomChoice];
                                    parts[j].chosenIndex = randomChoice;

                                    if (randomChoice < parts[j].forceScale.Length)
                                    {
                                        if (parts[j].forceScale[randomChoice] != Vector3.zero)
                                            parts[j].meshFilter.transform.localScale = parts[j].forceScale[randomChoice];
                                    }

                                    parts[j].used = true; // I doubt this line is necessary
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Layout: version byte, part count as one byte, then one byte per part holding its chosen
    /// index. A count over byte.MaxValue is logged but still written.
    /// </summary>
    public void serializeVisualState(UnitySerializer a_US) {
        a_US.Serialize(VERSION);

        if (parts == null) {
            // A null parts array is written as count 0, which deserialization treats as nothing to
            // apply.
            a_US.SerializeIntAsSingleByte(0);
        } else {
            if (parts.Length > byte.MaxValue)
                Debug.LogError("mesh parts array length is greater than the max size of a byte, cannot serialize properly!!", gameObject);
            a_US.SerializeIntAsSingleByte(parts.Length);

            for (int i = 0; i < parts.Length; i++) {
                a_US.SerializeIntAsSingleByte(parts[i].chosenIndex);
            }
        }
    }

    /// <summary>
    /// Applies stored indices by position, so parts must be in the same order and at least as long
    /// as the stored count. The version byte is read but not checked. Any exception is logged and
    /// stops the loop, leaving parts already applied in place.
    /// </summary>
    public void deserializeVisualState(UnitySerializer a_US) {
        try {
            byte version = a_US.DeserializeByte();
            int partsLength = a_US.DeserializeIntAsSingleByte();
            if (partsLength > 0) {
                for (int i = 0; i < partsLength; ++i) {
                    int chosenChoice = a_US.DeserializeIntAsSingleByte();
                    parts[i].meshFilter.mesh = parts[i].mesh[chosenChoice];
                    parts[i].chosenIndex = chosenChoice;
                    // Marking used keeps a later updateModels call from rerolling the restored
                    // mesh.
                    parts[i].used = true;

                    if (chosenChoice < parts[i].forceScale.Length)
                    {
                        if (parts[i].forceScale[chosenChoice] != Vector3.zero)
                            parts[i].meshFilter.transform.localScale = parts[i].forceScale[chosenChoice];
                    }
                }
            }
        }
        catch (Exception ex) {
            Debug.LogError("Exception caught during " + nameof(meshManager) + ":deserializeVisualState.\n" + ex, gameObject);
            return;
        }
    }
}
