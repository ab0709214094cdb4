<?xml version="1.0" encoding="utf-8"?>
<!-- Workflow6's mediators, each listed for the action it mediates; the stylesheets lie beside this file. -->
<configuration>
  <configSections>
    <section name="serviceMediators" type="WelvaLix.ESB.ServiceMediatorsSection, WelvaLix.ESB" />
  </configSections>
  <serviceMediators>
    <input>
      <add action="http://tempuri.org/ITest/Ping3" name="im1" xpath="/*" xslt="Identity.xslt" />
    </input>
    <output>
      <add action="http://tempuri.org/ITest/Ping3" name="om1" xpath="/*" xslt="Identity.xslt" />
      <add action="http://tempuri.org/ITest/Ping2" name="om3" xpath="/*" xslt="Ping2Response.xslt" />
    </output>
  </serviceMediators>
</configuration>
