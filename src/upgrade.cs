/*
 * An empty class holding no state, with only a parameterless constructor.
 */
using UnityEngine;

public class upgrade
{
    public upgrade()
    {
    }
}
