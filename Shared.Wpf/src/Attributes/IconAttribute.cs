/*
 * Attaches a text string to enum fields and reads it back by reflection. GetIconUnicode looks up
 * the field named by the value's ToString and returns the Unicode stored in that field's
 * IconAttribute.
 */
using System;
using System.Reflection;
using Shared.Wpf.Enums;

namespace Shared.Wpf.Attributes;

[AttributeUsage( AttributeTargets.Field, Inherited = false, AllowMultiple = false )]
public sealed class IconAttribute : Attribute
{
    public string Unicode
    {
        get;
    }

    public IconAttribute(string unicode)
    {
        Unicode = unicode;
    }

    public static string GetIconUnicode(FontAwesomeIcon icon)
    {
        MemberInfo[] memInfo = icon.GetType().GetMember( icon.ToString() );

        if ( memInfo is not null &&
             memInfo.Length > 0 )
        {
            object[] attrs = memInfo[ 0 ].GetCustomAttributes( typeof(IconAttribute), inherit: false );

            if ( attrs.Length > 0 )
            {
                return ((IconAttribute)attrs[ 0 ]).Unicode;
            }
        }

        // Reached when no field matches, such as a number cast outside the enum, or when the field
        // has no IconAttribute.
        return string.Empty;
    }
}
