/*
 * Declares no members of its own, so all its behaviour comes from BaseWupi.
 */
using UnityEngine;

public class BaseStayWupi : BaseWupi {
    
}
