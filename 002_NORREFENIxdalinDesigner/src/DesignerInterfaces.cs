// Five files still import this namespace; the interfaces it held now live in NORREFEN.Ixdalin.Designer (NORREFEN.Base).
namespace NORREFEN.Ixdalin.DesignerInterfaces { }
