/*
 * Step with no action of its own; its Enter never calls Exit, so the chain stops here.
 */
using UnityEngine;

namespace People
{
    public class PeopleSelect : PeopleBase
    {
    }
}
