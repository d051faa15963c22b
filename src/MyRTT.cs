using UnityEngine;
using Scaleform;

public class MyRTT : SFRTT {
	
	bool bSucceeded = false;
	
	// Use this for initialization
	public virtual void Start () {
		base.Start();

	}
	
	// Update is called once per frame
	public virtual void Update () {
		base.Update();
		
		// Retried every frame until a movie is created, since the SFCamera may appear later.
		if (!bSucceeded)
		{
			// find SFCamera and construct the movie
			SFCamera sfCamera = FindObjectOfType(typeof(SFCamera)) as SFCamera;
			if (sfCamera == null)
				return;
			
			// attempt to load the custom movie
			if (MovieClassName != null)
			{
				
					// create the movie visual and movie logic.  We don't need to pass the clip to the Init function 
				// because it is already in the Flash file. Instead we just pass the name of the root attached
				// movie clip so that we can retrieve the root timelines of the movie.
				
				
				// lookup the movie type
				System.Type type = System.Type.GetType(MovieClassName);
				// An unknown or non-Movie class name falls back to the base Scaleform.Movie type.
				System.Type movieType = System.Type.GetType(typeof(Movie).AssemblyQualifiedName);
				
				// is a movie class request && requested movie type is subclass of Scaleform.Movie type
				if ((type != null) && type.IsSubclassOf(movieType))
				{
					// create the user subclassed movie
					if (CreateRenderMovie(sfCamera, type))
						bSucceeded = true;
				}
				else
				{
					// create the base Scaleform.Movie
					if (CreateRenderMovie(sfCamera, movieType))
						bSucceeded = true;
				}
			}
		}
			
	}
}
