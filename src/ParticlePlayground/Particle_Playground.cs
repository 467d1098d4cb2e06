using UnityEngine;

namespace ParticlePlayground {
#region Delegates

/** A delegate method with one parameter -> PlaygroundEventParticle */
public delegate void OnPlaygroundParticle ( PlaygroundEventParticle particle );

#endregion
#region ENUMS

/** Brush detail settings */
public enum  BRUSHDETAILC { Perfect, High, Medium, Low };
/** Define a collision type */
public enum COLLISIONTYPEC {Physics3D, Physics2D};
/** Define a color source type */
public enum COLORSOURCEC { Source, LifetimeColor, LifetimeColors };
/** Emission mode */
public enum EMISSIONMODEC { Time, Scripted };
/** Define the broadcast type of an event */
public enum EVENTBROADCASTC { Target, EventListeners, Both };
/** Inheritance type */
public enum EVENTINHERITANCEC {
	/// <summary>
	/// Members are listed in fallback order: the particle's own value first, then the particle,
	/// then the source.
	/// </summary>
	User, /** Specific for this particle */
	Particle, /** Fall back to the particle */
	Source /** Fall back to the source */ };
/** Event type */
public enum EVENTTYPEC { Birth, Death, Collision, Time };
/** Individual transition type */
public enum INDIVIDUALTRANSITIONTYPEC { Inherit, Linear, EaseIn, EaseOut };
/** Lerp type (position-color) */
public enum LERPTYPEC { PositionColor, Position, Color }
/** Manipulator list item property transition type */
public enum MANIPULATORPROPERTYTRANSITIONC { None, Lerp, Linear };
/** Manipulator property type */
public enum MANIPULATORPROPERTYTYPEC 
	{ None, 
	/// <summary>
	/// None is 0, so the listed property types count from Color at 1.
	/// </summary>
	Color, Velocity, AdditiveVelocity, Size, Target, Death, Attractor, Gravitational, Repellent,
	LifetimeColor, Vortex, MeshTarget, SkinnedMeshTarget };
/** Manipulator object shape */
public enum MANIPULATORSHAPEC { Sphere, Box };
/** Manipulator type (property, attract/repel, none etc) */
public enum MANIPULATORTYPEC 
	{
        /// <summary>
        /// No explicit values, so None is 0 and inserting a member shifts every later value.
        /// </summary>
        None,
        Attractor,
        AttractorGravitational,
        Repellent,
        Property,
        Combined,
        Vortex
	};
/** Based on model mesh settings */
public enum MESHMODEC
	{
	Uv,
	Vertex
	}
/** Particle overlow mode */
public enum OVERFLOWMODEC
	{
	SourceTransform,
	World,
	SourcePoint};
/** Pixel detail settings */
public enum PIXELMODEC {Bilinear, Pixel32 };

/** Defining particle sorting */
public enum SORTINGC { 
	/// <summary>
	/// Each doc comment trails its member, so it describes the name to its left, not the next line.
	/// </summary>
	Scrambled, 		/** Shuffle the particle */ 
	ScrambledLinear, 	/** Linear particle shuffle */
	Burst, 		/** Defined from the midpoint */
	Linear, 	/** Linear sorting */
	Reversed, 	/** Reversed indexing */
	NearestNeighbor, 	/** Nearest neighbor sorting */
	NearestNeighborReversed, 	/** Nearest neighbor sorting, reversed */
	Custom 		/** Custom sorting */
	};
/** Define the source type */
public enum SOURCEC { 
	/// <summary>
	/// State is 0, the default for an unset source; reordering changes which source saved values
	/// map to.
	/// </summary>
	State, 	/** Based on a state */ 
	Transform, 	/** Based on a user-defined transform */
	WorldObject, 	/** Based on a mesh source object */
	SkinnedWorldObject, 	/** Based on a skinned mesh source object */
	Script, 	/** Based on scripting */
	Paint, 	/** Based on paint */
	Projection 	/** Based on projection */
	};
/** Source scatter space, local or global */
public enum SOURCESCATTERSPACEC 
	{ 	Local, /** Spread using local orientation */
	 	Global /** Spread using world orientation */
	};
/** Used for defining target sorting of target lists */
public enum TARGETSORTINGC { Scrambled, Linear, Reversed };
/** Transition type */
public enum TRANSITIONTYPEC { Linear, EaseIn, EaseOut };
/** Turbulence type */
public enum TURBULENCETYPE {None, Simplex, Perlin};
/** Velocity bending type */
public enum VELOCITYBENDINGTYPEC {
	SourcePosition,
	ParticleDeltaPosition
	}
	
#endregion
}
