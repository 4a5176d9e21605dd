// Stand-in for Unity's Renderer (not the real engine): nothing is rendered; it keeps its material.
using System;

namespace UnityEngine {
	public class Renderer : Component {
		// Not copied by Instantiate: the copy makes its own on first access.
		[NonSerialized]
		Material instanceMaterial;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		// As in Unity, the first access gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (instanceMaterial == null || !ReferenceEquals(instanceMaterial, sharedMaterial)) {
					instanceMaterial = sharedMaterial == null ? new Material(string.Empty) : new Material(sharedMaterial);
					sharedMaterial = instanceMaterial;
				}
				return instanceMaterial;
			}
			set { sharedMaterial = value; }
		}
	}
}
