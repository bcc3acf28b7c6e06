using UnityEngine;

/// <summary>
/// Типы сущностей, размещаемых на карте
/// </summary>
public static class MapItems
{
    /// <summary>
    /// Перечисление типов сущностей
    /// </summary>
    public enum Types
    {
        Platform,
        Subject,
        Decoration
    }

    /// <summary>
    /// Unknown strings, including empty ones, fall back to Platform.
    /// </summary>
    public static Types StrToType(string str)
    {
        switch (str)
        {
            case "Platform": return Types.Platform;
            case "Subject": return Types.Subject;
            case "Decoration": return Types.Decoration;
            default: return Types.Platform;

        }

    }

    /// <summary>
    /// Имена типов
    /// </summary>
    public static string[] Names = { "Платформа", "Предмет", "Декор" };
}
