// SKELETON - to be replaced
namespace System.Management
{
    public class ManagementClass { public ManagementClass(string p){} public ManagementObjectCollection GetInstances()=>null; }
    public class ManagementObjectCollection : System.Collections.Generic.List<ManagementObject> {}
    public class ManagementObject { public ManagementObject(){} public ManagementObject(string p){} public void Get(){} public System.Collections.Generic.Dictionary<string, PropertyData> Properties; public object GetPropertyValue(string n)=>null; }
    public class PropertyData { public object Value; }
}
