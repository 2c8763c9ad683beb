/*
 * Groups tasks as an array of lists, one list per array slot.
 */
using UnityEngine;
using System.Collections.Generic;
using LeanCloud;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;

public class TaskData{

    public List<Task>[] Tasks;
}
