using AGInterfaces;
using System.Drawing;

namespace AutoGRAPHMaps
{   //параметры открытия перемещения по карте
    /// <summary>
    /// The members take implicit values 0, 1 and 2 in declaration order. Inserting a member in the
    /// middle shifts every later value.
    /// </summary>
    public enum ViewLookUp
    {
        PathMapFile,
        NameMapFile,
        NameMapInsd
    }
    //параметры прокладки маршрута
    public enum RouteMode
    {
        Vectror,
        Google,
        Progorod
    }
    //параметры создания новых объектов
    public enum ParamNewMode
    {
        Polygone,
        Polyline,
        Point
    }
    //параметры отображения ТС
    public enum ModeViewVehicle
    {
        GroupOnly,
        GroupAndInsides,
        All
    }
    
    //параметры отображения ГЕОзон
    public enum ModeViewGeoFence
    {
        /// <summary>
        /// The values are explicit and not in declaration order, so any stored or cast integer
        /// depends on them. Keep each number when reordering, and pick an unused one for a new
        /// member.
        /// </summary>
        Group = 0,
        GroupAndInsides = 3,
        All = 1,
        Vehicle = 2
    }

    //методы для синхронного выполнения
    delegate void UpdateProgressBar(int pr, bool IsVisible);
    delegate void UpdateErrorMessage(string message, bool IsVisible, bool IsClear);
    delegate void UpdateRouteInfo(bool IsCalculated, double distance);
}
