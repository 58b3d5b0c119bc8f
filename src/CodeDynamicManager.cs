/*
 * Loads game logic from a downloaded assembly file when one is named, and runs a public static
 * method by class and method name. LoadGameAssembly must come first for that file to be searched.
 */
using System;
using System.Linq;
using System.Reflection;
using Commons.Util;
using UnityEngine;

public class CodeDynamicManager
{
    private Assembly m_Assembly;

    public string AssemblyFile { get; set; }
    public string AssemblyName { get; set; }

    /// <summary>
    /// Without a downloaded file the game logic is the player's own, already loaded.
    /// </summary>
    public void LoadGameAssembly()
    {
        if (!string.IsNullOrEmpty(AssemblyFile))
        {
            m_Assembly = Assembly.Load(FileUtil.GetFileBuffer(AssemblyFile));
        }
    }

    public void CallMethodStatic(string className, string methodName)
    {
        // When no file was loaded or it lacks the class, the first already-loaded assembly in the
        // domain that defines className is used.
        Type type = m_Assembly?.GetType(className) ?? AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(className)).FirstOrDefault(found => found != null);
        MethodInfo method = type?.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
        if (method == null)
        {
            Debug.LogError(string.Format("CallMethodStatic is error : {0}.{1} not found", className, methodName));
            return;
        }

        method.Invoke(null, null);
    }
}
