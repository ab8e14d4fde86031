/*
 * Declares a window whose constructor and Unity callbacks are empty.
 */
using UnityEngine;

public class TransfChsWindow : WindowBase 
{
	public TransfChsWindow()
	{

	}

	void Awake()
	{

	}

	void Start()
	{
		
	}
}
