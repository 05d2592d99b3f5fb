/*
 * Holds static string keys naming data modules; each value matches its field name except
 * LANGUAGE's.
 */
using UnityEngine;

public class DataNames
{
    public static string LANGUAGE = "LanguageDataModule";
    public static string GameDataModule = "GameDataModule";
    public static string SelectLevelDataModule = "SelectLevelDataModule";
    public static string TrainingDataModule = "TrainingDataModule";
    public static string SkinDataModule = "SkinDataModule";
}
